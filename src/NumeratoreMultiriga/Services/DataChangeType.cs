namespace NumeratoreMultiriga.Services;

/// <summary>
/// Tipo di modifica ai dati che innesca il refresh.
/// </summary>
public enum DataChangeType
{
    /// <summary>Record appena inserito (Create).</summary>
    Created,

    /// <summary>Record esistente aggiornato (Update).</summary>
    Updated,

    /// <summary>Record rimosso (Delete).</summary>
    Deleted
}
