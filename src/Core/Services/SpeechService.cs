/*
 * Speaks text aloud without waiting for it to finish. Windows uses a System.Speech synthesizer
 * created once at a slightly slower rate, macOS launches say, and other systems pipe the text
 * through a text-to-speech model into aplay using bash.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;

namespace Core.Services;

public class SpeechService
{
    private readonly SpeechSynthesizer? _winSynth;

    public SpeechService()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            _winSynth = new SpeechSynthesizer { Rate = -1 };
            _winSynth.SetOutputToDefaultAudioDevice();
        }
    }

    public void Speak(string text)
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && _winSynth is not null)
        {
            _winSynth.SpeakAsync(text);
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            var startInfo = new ProcessStartInfo("say");
            startInfo.ArgumentList.Add(text ?? string.Empty);
            // Disposing releases only the Process handle; the spawned command keeps running.
            Process.Start(startInfo)?.Dispose();
        }
        else // Linux — Piper TTS
        {
            var startInfo = new ProcessStartInfo("bash");
            startInfo.ArgumentList.Add("-c");
            startInfo.ArgumentList.Add("echo \"$1\" | piper --model it_IT-paola-medium --output_file - | aplay");
            // The text goes in as positional $1, with this "bash" filling $0, rather than being
            // spliced into the script, so quotes in it are not parsed by the shell.
            startInfo.ArgumentList.Add("bash");
            startInfo.ArgumentList.Add(text ?? string.Empty);
            Process.Start(startInfo)?.Dispose();
        }
    }
}
