/*
 * Product identifiers; their names become license folder names and update feed path segments.
 */
namespace Core.Enums;

public enum Softwares
{
    Dashboard,
    Cassa,
    WaiterAPP,
    Cucina,
    Distribuzione,
    Stand,
    Qash,
    Menu,
    Prenotazioni,
    Numeratore,
    NumeratoreMultiriga
}
