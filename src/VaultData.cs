namespace TrezorHesel;

/// <summary>Jedna položka v trezoru.</summary>
public class PasswordEntry
{
    public string Title { get; set; } = "";
    public string Username { get; set; } = "";
    public string Password { get; set; } = "";
    public string Url { get; set; } = "";
    public string Notes { get; set; } = "";
    public bool Favorite { get; set; }
    public bool Archived { get; set; }
    public DateTime Created { get; set; } = DateTime.Now;
    public DateTime Updated { get; set; } = DateTime.Now;

    /// <summary>Prázdný dotaz sedí na všechno, jinak se hledá v názvu, jménu a adrese bez ohledu na velikost písmen.</summary>
    public bool Matches(string query)
        => query.Length == 0
           || Title.Contains(query, StringComparison.CurrentCultureIgnoreCase)
           || Username.Contains(query, StringComparison.CurrentCultureIgnoreCase)
           || Url.Contains(query, StringComparison.CurrentCultureIgnoreCase);
}

/// <summary>Obsah trezoru, jak se šifruje do souboru.</summary>
public class VaultData
{
    public DateTime Created { get; set; }
    public List<PasswordEntry> Entries { get; set; } = [];
}

/// <summary>Soubor vault.tzr. Formát 1 má Salt a Iterations, formát 2 oba zabalené klíče.</summary>
public class VaultFile
{
    public int Version { get; set; }
    public int Iterations { get; set; }
    public string Salt { get; set; } = "";
    public string Nonce { get; set; } = "";
    public string Data { get; set; } = "";
    public DateTime Updated { get; set; }
    public KeyWrap? PasswordWrap { get; set; }
    public KeyWrap? RecoveryWrap { get; set; }
}

/// <summary>Klíč trezoru zašifrovaný klíčem odvozeným z hesla nebo záchranného kódu.</summary>
public class KeyWrap
{
    public string Salt { get; set; } = "";
    public string Nonce { get; set; } = "";
    public string Data { get; set; } = "";
    public int Iterations { get; set; }
}
