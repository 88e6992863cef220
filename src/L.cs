/*
 * Keeps a static table that gives each user-facing text key a Czech, English and German string,
 * and returns the string for the language held in Current. T looks up plain text, and F looks up a
 * format string and fills it with arguments; both read Current again on every call. Apply sets
 * Current, copies every table entry into the WPF application resources under the key "L." plus the
 * table key, and only then raises Changed. Bindings that use those resource keys update by
 * themselves. Text that callers already fetched through T or F stays as it was until they fetch it
 * again, usually from a Changed handler. Current and Table are the only state, and both belong to
 * the class.
 */
using System.Collections.Generic;
using System.Windows;

namespace TrezorHesel;

/// <summary>
/// Translation register. Every string the user sees goes through here.
///
/// Three languages: Czech, English and German. Apply() also writes every entry
/// into the Application resources under "L." + key, so DynamicResource in XAML
/// picks up the change.
/// </summary>
public static class L
{
    /// <summary>
    /// Starts as Czech, so T, F and any other lookup return Czech text until Apply picks another
    /// language. The setter is private, so Apply is the only place that changes it. Pick reads this
    /// property on every lookup and nothing caches the result. A string fetched earlier therefore
    /// does not follow a later switch, but the next call to T or F does.
    /// </summary>
    public static Language Current { get; private set; } = Language.Czech;

    /// <summary>Fires after the language changed and the resources were updated.</summary>
    public static event System.Action? Changed;

    /// <summary>
    /// Returns the text for a key in the current language. When the key is not in the table, it
    /// returns the key itself, so a missing entry shows on screen as its raw name, such as
    /// "Btn.Foo", and not as an empty label or an exception. F builds on this method, so the same
    /// fallback applies to format strings.
    /// </summary>
    public static string T(string key)
    {
        // The dictionary uses the default ordinal string comparer, so keys match with exact case:
        // "btn.save" does not find "Btn.Save" and comes back unchanged. A null key is not treated
        // as a miss, because Dictionary.TryGetValue throws ArgumentNullException for null. On a
        // hit, Pick chooses the tuple element for Current at the moment of the call.
        return Table.TryGetValue(key, out var value) ? Pick(value) : key;
    }

    /// <summary>
    /// Looks up a format string and fills in arguments.
    /// </summary>
    public static string F(string key, params object?[] args)
    {
        // Fetches the pattern through T, so an unknown key becomes the pattern itself; a key with
        // no braces comes back unchanged, whatever arguments are passed. string.Format formats
        // numbers and dates in the thread's current culture, which is separate from the language
        // chosen here. A pattern with more placeholders than arguments throws FormatException.
        // Example: with Current set to English, F("Toast.ClipboardClear", "Password copied", 30)
        // takes "{0} · clears in {1} s" and returns "Password copied · clears in 30 s".
        return string.Format(T(key), args);
    }

    /// <summary>
    /// Chooses one element of a table tuple based on Current. T and Apply both use it, so the
    /// resource dictionary and direct lookups always agree on which element belongs to which
    /// language. The tuple names cs, en and de must stay in the same order as the tuples in Table,
    /// because the tuples there are positional. Swapping two columns in an entry would show that
    /// text under the wrong language and nothing would report it.
    /// </summary>
    private static string Pick((string cs, string en, string de) value)
    {
        // English and German each have their own arm. The discard arm catches Czech and also any
        // other value of Language, so any value without an arm falls back to the Czech text
        // instead of throwing. Adding a language therefore needs both a new arm here and a fourth
        // tuple element throughout Table. Without them, the new language silently shows Czech.
        return Current switch
        {
            Language.English => value.en,
            Language.German => value.de,
            _ => value.cs,
        };
    }

    /// <summary>
    /// Switches the language and pushes it into the Application resources.
    /// Text that was assigned in code has already been read and needs <see cref="Changed"/>.
    /// </summary>
    public static void Apply(Language language)
    {
        // Current is set before the resource loop so that Pick, called inside the loop, returns
        // strings in the new language. If this line moved after the loop, the resources would be
        // filled with the old language while Current already reported the new one. Apply does not
        // compare against the old value, so calling it with the language already active still
        // rewrites every resource and raises Changed again.
        Current = language;

        // Application.Current is null when no WPF Application object exists in the process, and
        // the null-conditional operator turns that case into a null result instead of an
        // exception. Apply can therefore run before the application object exists or outside a WPF
        // host. In that case only Current changes and Changed is still raised.
        var resources = Application.Current?.Resources;
        // Without an application resource dictionary, the loop is skipped entirely. T and F still
        // return the new language, because they depend only on Current and not on the resources
        // written here.
        if (resources != null)
        {
            // Writes every table entry on each switch, not only the keys a window currently uses.
            // A resource key therefore exists for every translation, including format strings that
            // still contain raw placeholders like "{0}". Those placeholders show as literal braces
            // when bound directly, so any text with arguments has to go through F in code.
            foreach (var (key, value) in Table)
            {
                // The indexer assignment adds the key on the first Apply and replaces the value on
                // later calls, so repeated switches never throw on existing keys. Example: with
                // Current set to German, the entry "Btn.Save" is stored as resources["L.Btn.Save"]
                // = "Speichern". Any DynamicResource that refers to "L.Btn.Save" then shows the
                // new value. The prefix keeps these keys apart from other entries in the same
                // dictionary.
                resources["L." + key] = Pick(value);
            }
        }

        // Raised only after Current and the resources are both updated, so a handler that calls T
        // or F, or reads a resource, sees the new language. The null-conditional call does nothing
        // when there are no subscribers. An exception thrown by a handler leaves Apply and reaches
        // its caller, but by then the language switch and the resource writes have already taken
        // effect.
        Changed?.Invoke();
    }

    /// <summary>
    /// Returns each language's name written in that language, with no lookup in Table and no use of
    /// Current. A language picker built from it therefore shows the same three names whatever
    /// language is active, so a user can find their own language even when the interface is in one
    /// they cannot read. The switch does not depend on Current, so calling it during Apply or a
    /// Changed handler is harmless.
    /// </summary>
    public static string DisplayName(Language language)
    {
        // As in Pick, the discard arm covers Czech and any other Language value, so an unexpected
        // value returns the Czech name instead of throwing. A new language needs its own arm here,
        // or it will be labelled with the Czech name.
        return language switch
        {
            Language.English => "English",
            Language.German => "Deutsch",
            _ => "Čeština",
        };
    }

    /// <summary>
    /// Maps each key to a positional tuple in the order Czech, English, German, matching the
    /// element names Pick reads. Keys are grouped by dot-separated prefixes, such as "Lock.",
    /// "Main." and "Set."; the prefix is part of the key, so a lookup needs the full string. The
    /// initializer uses indexer assignment, so a key written twice keeps its last tuple instead of
    /// throwing. Entries read through F carry numbered placeholders, and callers must pass at least
    /// as many arguments as the highest index used: "Set.Info" uses {0} to {4} and needs five. The
    /// "Backup.Filter" and "Backup.SaveFilter" values follow the pipe-separated description|pattern
    /// form of a file dialog filter; only the descriptions are translated, and the patterns are
    /// identical in all three columns. Strings spanning lines hold "\n" escapes, not separate
    /// entries.
    /// </summary>
    private static readonly Dictionary<string, (string cs, string en, string de)> Table = new()
    {
        // ---------------------------------------------------------------------
        // Common
        // ---------------------------------------------------------------------
        ["App.Name"] = ("Trezor hesel", "Password Vault", "Passwort-Tresor"),

        ["Btn.Cancel"] = ("Zrušit", "Cancel", "Abbrechen"),
        ["Btn.Ok"] = ("OK", "OK", "OK"),
        ["Btn.Save"] = ("Uložit", "Save", "Speichern"),
        ["Btn.Done"] = ("Hotovo", "Done", "Fertig"),
        ["Btn.Close"] = ("Zavřít", "Close", "Schließen"),
        ["Btn.Copy"] = ("Kopírovat", "Copy", "Kopieren"),
        ["Btn.Copied"] = ("Zkopírováno", "Copied", "Kopiert"),
        ["Btn.Delete"] = ("Smazat", "Delete", "Löschen"),
        ["Btn.Continue"] = ("Pokračovat", "Continue", "Weiter"),
        ["Btn.Confirm"] = ("Potvrdit", "Confirm", "Bestätigen"),
        ["Btn.Use"] = ("Použít", "Use", "Übernehmen"),
        ["Btn.Again"] = ("Znovu", "Again", "Neu"),

        ["Win.Min"] = ("Minimalizovat", "Minimize", "Minimieren"),
        ["Win.Max"] = ("Maximalizovat", "Maximize", "Maximieren"),
        ["Win.Close"] = ("Zavřít", "Close", "Schließen"),

        // ---------------------------------------------------------------------
        // Lock screen
        // ---------------------------------------------------------------------
        ["Lock.Layout.Tip"] = (
            "Aktivní rozložení klávesnice",
            "Active keyboard layout",
            "Aktives Tastaturlayout"
        ),
        ["Lock.Subtitle"] = (
            "Zadej hlavní heslo pro odemčení.",
            "Enter your master password to unlock.",
            "Gib dein Hauptpasswort ein, um zu entsperren."
        ),
        ["Lock.Setup.Title"] = ("Vytvořit trezor", "Create vault", "Tresor anlegen"),
        ["Lock.Setup.Subtitle"] = (
            "Zvol hlavní heslo. Odemyká všechno ostatní a nedá se obnovit — ulož si ho na bezpečné místo.",
            "Choose a master password. It unlocks everything else and cannot be recovered — keep it somewhere safe.",
            "Wähle ein Hauptpasswort. Es öffnet alles andere und kann nicht wiederhergestellt werden — bewahre es sicher auf."
        ),
        ["Lock.Password"] = ("Hlavní heslo", "Master password", "Hauptpasswort"),
        ["Lock.PasswordAgain"] = (
            "Hlavní heslo znovu",
            "Master password again",
            "Hauptpasswort wiederholen"
        ),
        ["Lock.Unlock"] = ("Odemknout", "Unlock", "Entsperren"),
        ["Lock.Working"] = ("Pracuji…", "Working…", "Arbeite…"),
        ["Lock.CapsLock"] = (
            "Caps Lock je zapnutý",
            "Caps Lock is on",
            "Feststelltaste ist aktiv"
        ),
        ["Lock.Reveal"] = (
            "Zobrazit / skrýt heslo",
            "Show / hide password",
            "Passwort ein-/ausblenden"
        ),
        ["Lock.Forgot"] = (
            "Zapomenuté heslo",
            "Forgot password",
            "Passwort vergessen"
        ),
        ["Lock.Restore"] = (
            "Obnovit ze zálohy",
            "Restore from backup",
            "Aus Sicherung wiederherstellen"
        ),
        ["Lock.RestoreOther"] = (
            "Mám zálohu z jiného počítače",
            "I have a backup from another computer",
            "Ich habe eine Sicherung von einem anderen PC"
        ),
        ["Lock.Generator"] = (
            "Generátor hesel",
            "Password generator",
            "Passwortgenerator"
        ),
        ["Lock.StartOver"] = (
            "Založit nový trezor od začátku",
            "Start a new vault from scratch",
            "Neuen Tresor von vorne anlegen"
        ),
        ["Lock.Rescue"] = (
            "Zkusit varianty psaní (rozložení, Caps Lock)",
            "Try typing variants (layout, Caps Lock)",
            "Schreibvarianten testen (Layout, Feststelltaste)"
        ),
        ["Lock.Rescue.Working"] = ("Zkouším…", "Trying…", "Teste…"),
        ["Lock.Err.Short"] = (
            "Hlavní heslo musí mít aspoň 8 znaků (ideálně mnohem víc).",
            "The master password needs at least 8 characters (ideally many more).",
            "Das Hauptpasswort braucht mindestens 8 Zeichen (besser deutlich mehr)."
        ),
        ["Lock.Err.Mismatch"] = (
            "Hesla se neshodují.",
            "The passwords don't match.",
            "Die Passwörter stimmen nicht überein."
        ),
        ["Lock.Err.Wrong1"] = (
            "Špatné hlavní heslo.",
            "Wrong master password.",
            "Falsches Hauptpasswort."
        ),
        ["Lock.Err.Wrong2"] = (
            "Špatné hlavní heslo. Zkus si ho zobrazit očičkem vpravo — ověříš, co se opravdu píše.",
            "Wrong master password. Use the eye icon to see what you're actually typing.",
            "Falsches Hauptpasswort. Blende es mit dem Auge-Symbol ein — so siehst du, was wirklich getippt wird."
        ),
        ["Lock.Err.Wrong3"] = (
            "Špatné hlavní heslo. Časté příčiny: jiné rozložení klávesnice (na české jsou místo číslic ěščřžýáíé a prohozené y/z), zapnutý Caps Lock, nebo mezera na konci.",
            "Wrong master password. Common causes: a different keyboard layout, Caps Lock being on, or a trailing space.",
            "Falsches Hauptpasswort. Häufige Ursachen: anderes Tastaturlayout (QWERTZ vertauscht y/z), aktive Feststelltaste oder ein Leerzeichen am Ende."
        ),
        ["Lock.Err.Create"] = (
            "Trezor se nepodařilo vytvořit: {0}",
            "The vault could not be created: {0}",
            "Der Tresor konnte nicht angelegt werden: {0}"
        ),
        ["Lock.Err.Open"] = (
            "Trezor nelze otevřít: {0}",
            "The vault cannot be opened: {0}",
            "Der Tresor lässt sich nicht öffnen: {0}"
        ),
        ["Lock.Rescue.Empty"] = (
            "Nejdřív napiš heslo tak, jak ho píšeš normálně.",
            "First type the password the way you normally would.",
            "Tippe zuerst das Passwort so, wie du es normalerweise eingibst."
        ),
        ["Lock.Rescue.None"] = (
            "Ani jedna z {0} variant nesedí. Heslo bude jiné, než co je teď v poli.",
            "None of the {0} variants match. The password differs from what's in the box.",
            "Keine der {0} Varianten passt. Das Passwort weicht von der Eingabe ab."
        ),
        ["Lock.Rescue.Hit.Title"] = ("Odemčeno", "Unlocked", "Entsperrt"),
        ["Lock.Rescue.Hit.Body"] = (
            "Sedělo heslo ve variantě: {0}.\n\nZkontroluj si rozložení klávesnice a Caps Lock, až ho budeš psát příště. Pokud chceš mít klid, změň si hlavní heslo v Nastavení → Zabezpečení.",
            "The matching variant was: {0}.\n\nCheck your keyboard layout and Caps Lock next time. For peace of mind, change the master password in Settings → Security.",
            "Passende Variante: {0}.\n\nPrüfe beim nächsten Mal Tastaturlayout und Feststelltaste. Für mehr Ruhe ändere das Hauptpasswort unter Einstellungen → Sicherheit."
        ),

        // ---------------------------------------------------------------------
        // Main window
        // ---------------------------------------------------------------------
        ["Main.Search"] = (
            "Hledat podle názvu, uživatele nebo adresy…",
            "Search by name, username or address…",
            "Nach Name, Benutzer oder Adresse suchen…"
        ),
        ["Main.Add"] = ("Přidat", "Add", "Hinzufügen"),
        ["Main.Add.Tip"] = (
            "Nová položka (Ctrl+N)",
            "New entry (Ctrl+N)",
            "Neuer Eintrag (Strg+N)"
        ),
        ["Main.Generator.Tip"] = (
            "Generátor hesel (Ctrl+G)",
            "Password generator (Ctrl+G)",
            "Passwortgenerator (Strg+G)"
        ),
        ["Main.Settings.Tip"] = ("Nastavení", "Settings", "Einstellungen"),
        ["Main.Lock.Tip"] = ("Zamknout (Ctrl+L)", "Lock (Ctrl+L)", "Sperren (Strg+L)"),

        ["Main.Filter.All"] = ("Vše", "All", "Alle"),
        ["Main.Filter.Fav"] = ("Oblíbené", "Favorites", "Favoriten"),
        ["Main.Filter.Archive"] = ("Archiv", "Archive", "Archiv"),
        ["Main.Badge.Archive"] = ("ARCHIV", "ARCHIVED", "ARCHIV"),

        ["Main.Tip.CopyUser"] = (
            "Kopírovat uživatele",
            "Copy username",
            "Benutzer kopieren"
        ),
        ["Main.Tip.CopyPass"] = (
            "Kopírovat heslo",
            "Copy password",
            "Passwort kopieren"
        ),
        ["Main.Tip.Reveal"] = ("Zobrazit heslo", "Show password", "Passwort anzeigen"),
        ["Main.Tip.OpenUrl"] = (
            "Otevřít adresu",
            "Open address",
            "Adresse öffnen"
        ),
        ["Main.Tip.Edit"] = ("Upravit", "Edit", "Bearbeiten"),

        ["Main.Empty.Title"] = (
            "Trezor je prázdný",
            "The vault is empty",
            "Der Tresor ist leer"
        ),
        ["Main.Empty.Hint"] = (
            "Přidej první přihlašovací údaje tlačítkem Přidat.",
            "Add your first login with the Add button.",
            "Füge den ersten Zugang über „Hinzufügen“ hinzu."
        ),
        ["Main.Empty.Search.Title"] = (
            "Nic nenalezeno",
            "Nothing found",
            "Nichts gefunden"
        ),
        ["Main.Empty.Search.Hint"] = (
            "Pro „{0}“ tu nic není.",
            "Nothing here for \"{0}\".",
            "Für „{0}“ gibt es nichts."
        ),
        ["Main.Empty.Archive.Title"] = (
            "Archiv je prázdný",
            "The archive is empty",
            "Das Archiv ist leer"
        ),
        ["Main.Empty.Archive.Hint"] = (
            "Archivované položky se sem přesunou místo smazání.",
            "Archived entries land here instead of being deleted.",
            "Archivierte Einträge landen hier statt gelöscht zu werden."
        ),

        ["Main.Status.Items"] = ("{0} položek", "{0} entries", "{0} Einträge"),
        ["Main.Status.Archived"] = (
            "{0} v archivu",
            "{0} archived",
            "{0} im Archiv"
        ),
        ["Main.Status.Shown"] = ("{0} zobrazeno", "{0} shown", "{0} angezeigt"),
        ["Main.Status.AutoLock"] = (
            "Zamkne se po {0} nečinnosti",
            "Locks after {0} of inactivity",
            "Sperrt nach {0} Inaktivität"
        ),
        ["Main.Status.NoAutoLock"] = (
            "Automatické zamykání vypnuté",
            "Auto-lock is off",
            "Automatisches Sperren ist aus"
        ),

        // ---------------------------------------------------------------------
        // Toasts
        // ---------------------------------------------------------------------
        ["Toast.Created"] = ("Trezor vytvořen", "Vault created", "Tresor angelegt"),
        ["Toast.Locked"] = ("Zamčeno", "Locked", "Gesperrt"),
        ["Toast.LockedIdle"] = (
            "Zamčeno kvůli nečinnosti",
            "Locked due to inactivity",
            "Wegen Inaktivität gesperrt"
        ),
        ["Toast.Saved"] = ("Uloženo", "Saved", "Gespeichert"),
        ["Toast.Added"] = ("Přidáno", "Added", "Hinzugefügt"),
        ["Toast.Deleted"] = ("Smazáno", "Deleted", "Gelöscht"),
        ["Toast.Archived"] = (
            "Přesunuto do archivu",
            "Moved to archive",
            "Ins Archiv verschoben"
        ),
        ["Toast.CopiedUser"] = (
            "Uživatel zkopírován",
            "Username copied",
            "Benutzer kopiert"
        ),
        ["Toast.CopiedPass"] = (
            "Heslo zkopírováno",
            "Password copied",
            "Passwort kopiert"
        ),
        ["Toast.ClipboardClear"] = (
            "{0} · smaže se za {1} s",
            "{0} · clears in {1} s",
            "{0} · wird in {1} s gelöscht"
        ),
        ["Toast.NoClipboard"] = (
            "Schránka není dostupná",
            "Clipboard is unavailable",
            "Zwischenablage nicht verfügbar"
        ),
        ["Toast.NoUser"] = (
            "Položka nemá uživatele",
            "This entry has no username",
            "Dieser Eintrag hat keinen Benutzer"
        ),
        ["Toast.NoPass"] = (
            "Položka nemá heslo",
            "This entry has no password",
            "Dieser Eintrag hat kein Passwort"
        ),
        ["Toast.NoUrl"] = (
            "Položka nemá adresu",
            "This entry has no address",
            "Dieser Eintrag hat keine Adresse"
        ),
        ["Toast.UrlFailed"] = (
            "Adresu se nepodařilo otevřít",
            "The address could not be opened",
            "Die Adresse konnte nicht geöffnet werden"
        ),
        ["Toast.Restored"] = (
            "Obnoveno · {0} položek",
            "Restored · {0} entries",
            "Wiederhergestellt · {0} Einträge"
        ),
        ["Toast.VaultRestored"] = (
            "Trezor obnoven ze zálohy",
            "Vault restored from backup",
            "Tresor aus Sicherung wiederhergestellt"
        ),
        ["Toast.VaultDeleted"] = (
            "Trezor smazán",
            "Vault deleted",
            "Tresor gelöscht"
        ),
        ["Toast.VaultReset"] = (
            "Trezor smazán — můžeš začít znovu",
            "Vault deleted — you can start over",
            "Tresor gelöscht — du kannst neu beginnen"
        ),
        ["Toast.RecoveryCreated"] = (
            "Záchranný kód vytvořen",
            "Recovery code created",
            "Wiederherstellungscode erstellt"
        ),

        // ---------------------------------------------------------------------
        // Entry dialog
        // ---------------------------------------------------------------------
        ["Entry.New"] = ("Nová položka", "New entry", "Neuer Eintrag"),
        ["Entry.Edit"] = ("Upravit položku", "Edit entry", "Eintrag bearbeiten"),
        ["Entry.Title"] = ("NÁZEV", "NAME", "NAME"),
        ["Entry.Title.Hint"] = ("Např. Seznam.cz", "e.g. example.com", "z. B. beispiel.de"),
        ["Entry.User"] = ("UŽIVATEL / E-MAIL", "USERNAME / E-MAIL", "BENUTZER / E-MAIL"),
        ["Entry.User.Hint"] = ("jmeno@email.cz", "name@email.com", "name@email.de"),
        ["Entry.Pass"] = ("HESLO", "PASSWORD", "PASSWORT"),
        ["Entry.Pass.Hint"] = (
            "Vygeneruj nebo zadej",
            "Generate or type it",
            "Generieren oder eingeben"
        ),
        ["Entry.Pass.Gen"] = (
            "Vygenerovat nové heslo",
            "Generate a new password",
            "Neues Passwort erzeugen"
        ),
        ["Entry.OpenGen"] = (
            "Otevřít generátor…",
            "Open generator…",
            "Generator öffnen…"
        ),
        ["Entry.Url"] = ("ADRESA", "ADDRESS", "ADRESSE"),
        ["Entry.Notes"] = ("POZNÁMKA", "NOTE", "NOTIZ"),
        ["Entry.Notes.Hint"] = (
            "Bezpečnostní otázky, PIN, cokoliv…",
            "Security questions, PIN, anything…",
            "Sicherheitsfragen, PIN, alles…"
        ),
        ["Entry.Fav"] = (
            "Oblíbené (zobrazí se nahoře)",
            "Favorite (shown at the top)",
            "Favorit (wird oben angezeigt)"
        ),
        ["Entry.Archive"] = (
            "Archivovat (skryje se ze seznamu)",
            "Archive (hidden from the list)",
            "Archivieren (aus der Liste ausblenden)"
        ),
        ["Entry.Meta"] = (
            "Vytvořeno {0}   ·   upraveno {1}",
            "Created {0}   ·   updated {1}",
            "Erstellt {0}   ·   geändert {1}"
        ),
        ["Entry.Btn.Archive"] = ("Archivovat", "Archive", "Archivieren"),
        ["Entry.Btn.DeleteForever"] = (
            "Smazat natrvalo",
            "Delete permanently",
            "Endgültig löschen"
        ),
        ["Entry.NoTitle.Title"] = (
            "Chybí název",
            "Name is missing",
            "Name fehlt"
        ),
        ["Entry.NoTitle.Body"] = (
            "Položka musí mít název, ať ji najdeš.",
            "The entry needs a name so you can find it.",
            "Der Eintrag braucht einen Namen, damit du ihn wiederfindest."
        ),
        ["Entry.Delete.Title"] = (
            "Smazat natrvalo?",
            "Delete permanently?",
            "Endgültig löschen?"
        ),
        ["Entry.Delete.Body"] = (
            "Položka „{0}“ se nenávratně smaže z trezoru.",
            "The entry \"{0}\" will be irreversibly removed from the vault.",
            "Der Eintrag „{0}“ wird unwiderruflich aus dem Tresor entfernt."
        ),

        // ---------------------------------------------------------------------
        // Password generator
        // ---------------------------------------------------------------------
        ["Gen.Title"] = (
            "Generátor hesel",
            "Password generator",
            "Passwortgenerator"
        ),
        ["Gen.Length"] = ("DÉLKA", "LENGTH", "LÄNGE"),
        ["Gen.Length.Value"] = ("{0} znaků", "{0} characters", "{0} Zeichen"),
        ["Gen.Chars"] = ("ZNAKY", "CHARACTERS", "ZEICHEN"),
        ["Gen.Lower"] = (
            "Malá písmena (a–z)",
            "Lowercase (a–z)",
            "Kleinbuchstaben (a–z)"
        ),
        ["Gen.Upper"] = (
            "Velká písmena (A–Z)",
            "Uppercase (A–Z)",
            "Großbuchstaben (A–Z)"
        ),
        ["Gen.Digits"] = ("Číslice (0–9)", "Digits (0–9)", "Ziffern (0–9)"),
        ["Gen.Symbols"] = (
            "Symboly (!@#$%*+-)",
            "Symbols (!@#$%*+-)",
            "Symbole (!@#$%*+-)"
        ),
        ["Gen.NoAmbiguous"] = (
            "Bez záměnných (0/O, 1/l)",
            "No look-alikes (0/O, 1/l)",
            "Ohne Verwechsler (0/O, 1/l)"
        ),
        ["Gen.Key"] = ("VLASTNÍ KLÍČ", "CUSTOM KEY", "EIGENER SCHLÜSSEL"),
        ["Gen.Key.Use"] = (
            "Odvodit heslo z vlastního klíče",
            "Derive the password from a custom key",
            "Passwort aus eigenem Schlüssel ableiten"
        ),
        ["Gen.Key.Hint"] = ("Klíč, min. 6 znaků", "Key, at least 6 characters", "Schlüssel, mind. 6 Zeichen"),
        ["Gen.Key.Toggle"] = (
            "Zobrazit/skrýt klíč",
            "Show/hide the key",
            "Schlüssel ein-/ausblenden"
        ),
        ["Gen.Key.Explain"] = (
            "Stejný klíč a stejné nastavení vytvoří pokaždé stejné heslo — jde ho tak kdykoliv odvodit znovu. Klíč se nikam neukládá.",
            "The same key with the same settings always produces the same password, so you can derive it again anytime. The key is never stored.",
            "Derselbe Schlüssel mit denselben Einstellungen ergibt immer dasselbe Passwort — du kannst es jederzeit neu ableiten. Der Schlüssel wird nirgends gespeichert."
        ),
        ["Gen.Key.TooShort"] = (
            "Klíč musí mít aspoň {0} znaků.",
            "The key needs at least {0} characters.",
            "Der Schlüssel braucht mindestens {0} Zeichen."
        ),
        ["Gen.Phrase"] = ("Fráze", "Phrase", "Phrase"),
        ["Gen.Phrase.Tip"] = (
            "Vygenerovat zapamatovatelnou frázi",
            "Generate a memorable phrase",
            "Merkbare Phrase erzeugen"
        ),
        ["Gen.FromKey"] = (
            "odvozeno z klíče",
            "derived from the key",
            "aus dem Schlüssel abgeleitet"
        ),
        ["Strength.None"] = ("—", "—", "—"),
        ["Strength.Weak"] = ("Slabé · {0} bitů", "Weak · {0} bits", "Schwach · {0} Bit"),
        ["Strength.Fair"] = (
            "Ucházející · {0} bitů",
            "Fair · {0} bits",
            "Passabel · {0} Bit"
        ),
        ["Strength.Strong"] = (
            "Silné · {0} bitů",
            "Strong · {0} bits",
            "Stark · {0} Bit"
        ),
        ["Strength.VeryStrong"] = (
            "Velmi silné · {0} bitů",
            "Very strong · {0} bits",
            "Sehr stark · {0} Bit"
        ),

        // ---------------------------------------------------------------------
        // Quick search
        // ---------------------------------------------------------------------
        ["Quick.Search"] = (
            "Hledat heslo…",
            "Search for a password…",
            "Passwort suchen…"
        ),
        ["Quick.Hint"] = (
            "Enter = zkopírovat heslo   ·   Shift+Enter = uživatel   ·   Ctrl+Enter = otevřít   ·   Esc = zavřít",
            "Enter = copy password   ·   Shift+Enter = username   ·   Ctrl+Enter = open   ·   Esc = close",
            "Enter = Passwort kopieren   ·   Umschalt+Enter = Benutzer   ·   Strg+Enter = öffnen   ·   Esc = schließen"
        ),
        ["Quick.Locked"] = (
            "Trezor je zamčený — zadej hlavní heslo a stiskni Enter",
            "The vault is locked — enter your master password and press Enter",
            "Der Tresor ist gesperrt — Hauptpasswort eingeben und Enter drücken"
        ),
        ["Quick.WrongPass"] = (
            "Špatné hlavní heslo — zkus to znovu",
            "Wrong master password — try again",
            "Falsches Hauptpasswort — versuch es erneut"
        ),
        ["Quick.Nothing"] = (
            "Pro „{0}“ nic není   ·   Esc = zavřít",
            "Nothing for \"{0}\"   ·   Esc = close",
            "Nichts für „{0}“   ·   Esc = schließen"
        ),

        // ---------------------------------------------------------------------
        // Tray
        // ---------------------------------------------------------------------
        ["Tray.Open"] = ("Otevřít trezor", "Open vault", "Tresor öffnen"),
        ["Tray.Search"] = ("Rychlé hledání", "Quick search", "Schnellsuche"),
        ["Tray.Add"] = ("Nová položka", "New entry", "Neuer Eintrag"),
        ["Tray.Lock"] = ("Zamknout", "Lock", "Sperren"),
        ["Tray.Exit"] = ("Konec", "Exit", "Beenden"),
        ["Tray.Balloon"] = (
            "Běžím dál tady. Ukončíš mě pravým klikem na ikonu → Konec.",
            "Still running here. Right-click the icon → Exit to quit.",
            "Läuft hier weiter. Rechtsklick auf das Symbol → Beenden."
        ),
        ["Tray.Ask.Title"] = (
            "Zavřít okno, nebo ukončit?",
            "Close the window, or quit?",
            "Fenster schließen oder beenden?"
        ),
        ["Tray.Ask.Body"] = (
            "Trezor umí běžet dál vpravo dole u hodin, aby fungovaly systémové zkratky ({0} a {1}). Ukončíš ho pak pravým klikem na jeho ikonu → Konec (Windows ji občas schovávají pod šipku ^).\n\nNebo ať ho zavření okna rovnou ukončuje — zkratky pak fungovat nebudou.",
            "The vault can keep running near the clock so the global shortcuts ({0} and {1}) still work. You then quit it by right-clicking its icon → Exit (Windows sometimes hides it behind the ^ arrow).\n\nOr let closing the window quit the app — the shortcuts will stop working.",
            "Der Tresor kann neben der Uhr weiterlaufen, damit die systemweiten Tastenkürzel ({0} und {1}) funktionieren. Beenden dann per Rechtsklick auf das Symbol → Beenden (Windows versteckt es manchmal hinter dem Pfeil ^).\n\nOder das Schließen des Fensters beendet die App — dann funktionieren die Kürzel nicht mehr."
        ),
        ["Tray.Ask.Keep"] = (
            "Nechat běžet v liště",
            "Keep running in the tray",
            "Im Infobereich weiterlaufen"
        ),

        // ---------------------------------------------------------------------
        // Settings
        // ---------------------------------------------------------------------
        ["Set.Title"] = ("Nastavení", "Settings", "Einstellungen"),
        ["Set.AutoLock"] = (
            "AUTOMATICKÉ ZAMČENÍ PŘI NEČINNOSTI",
            "AUTO-LOCK WHEN IDLE",
            "AUTOMATISCH SPERREN BEI INAKTIVITÄT"
        ),
        ["Set.Never"] = ("Nikdy", "Never", "Nie"),
        ["Set.1min"] = ("1 min", "1 min", "1 Min."),
        ["Set.5min"] = ("5 min", "5 min", "5 Min."),
        ["Set.15min"] = ("15 min", "15 min", "15 Min."),
        ["Set.1hour"] = ("1 hodina", "1 hour", "1 Stunde"),

        ["Set.Clipboard"] = (
            "VYMAZAT SCHRÁNKU PO ZKOPÍROVÁNÍ",
            "CLEAR CLIPBOARD AFTER COPYING",
            "ZWISCHENABLAGE NACH DEM KOPIEREN LEEREN"
        ),
        ["Set.NoClear"] = ("Nemazat", "Don't clear", "Nicht leeren"),

        ["Set.Theme"] = ("VZHLED", "APPEARANCE", "DARSTELLUNG"),
        ["Set.Theme.System"] = ("Podle systému", "Follow system", "Wie das System"),
        ["Set.Theme.Light"] = ("Světlý", "Light", "Hell"),
        ["Set.Theme.Dark"] = ("Tmavý", "Dark", "Dunkel"),

        ["Set.Language"] = ("JAZYK", "LANGUAGE", "SPRACHE"),

        ["Set.Quick"] = ("RYCHLÝ PŘÍSTUP", "QUICK ACCESS", "SCHNELLZUGRIFF"),
        ["Set.Hotkeys"] = (
            "Systémové zkratky (fungují i mimo okno aplikace)",
            "Global shortcuts (work outside the app window)",
            "Systemweite Tastenkürzel (auch außerhalb des Fensters)"
        ),
        ["Set.Hotkey.Search"] = (
            "Najít a zkopírovat heslo",
            "Find and copy a password",
            "Passwort finden und kopieren"
        ),
        ["Set.Hotkey.Add"] = (
            "Uložit novou položku",
            "Save a new entry",
            "Neuen Eintrag speichern"
        ),
        ["Set.Hotkey.Note"] = (
            "Klikni na zkratku a stiskni novou kombinaci (Esc zruší). Zkratka otevře okénko, kde napíšeš pár písmen a Enterem zkopíruješ heslo.",
            "Click a shortcut and press a new combination (Esc cancels). The shortcut opens a small box where you type a few letters and copy the password with Enter.",
            "Klicke auf ein Kürzel und drücke eine neue Kombination (Esc bricht ab). Das Kürzel öffnet ein kleines Fenster: ein paar Buchstaben tippen, mit Enter das Passwort kopieren."
        ),
        ["Set.Hotkey.None"] = ("(žádná)", "(none)", "(keine)"),
        ["Set.Hotkey.Press"] = (
            "Stiskni kombinaci…",
            "Press a combination…",
            "Kombination drücken…"
        ),
        ["Set.Hotkey.NeedMod.Title"] = (
            "Přidej modifikátor",
            "Add a modifier",
            "Modifikator ergänzen"
        ),
        ["Set.Hotkey.NeedMod.Body"] = (
            "Systémová zkratka musí obsahovat aspoň Ctrl, Alt, Shift nebo Win — jinak by ti zabrala běžnou klávesu ve všech programech.",
            "A global shortcut must include at least Ctrl, Alt, Shift or Win — otherwise it would swallow an ordinary key in every program.",
            "Ein systemweites Kürzel braucht mindestens Strg, Alt, Umschalt oder Win — sonst blockiert es eine normale Taste in allen Programmen."
        ),
        ["Set.Hotkey.Taken.Title"] = (
            "Zkratku už někdo drží",
            "The shortcut is taken",
            "Kürzel ist belegt"
        ),
        ["Set.Hotkey.Taken.Body"] = (
            "Windows nepustily {0} — nejspíš ji používá jiný program. Zkus jinou kombinaci.",
            "Windows refused {0} — another program is probably using it. Try a different combination.",
            "Windows hat {0} abgelehnt — vermutlich nutzt ein anderes Programm es. Probiere eine andere Kombination."
        ),

        ["Set.Tray"] = (
            "Po zavření okna běžet dál v oznamovací oblasti",
            "Keep running in the notification area after closing the window",
            "Nach dem Schließen im Infobereich weiterlaufen"
        ),
        ["Set.AutoStart"] = (
            "Spouštět s Windows (na pozadí)",
            "Start with Windows (in the background)",
            "Mit Windows starten (im Hintergrund)"
        ),

        ["Set.Backups"] = ("ZÁLOHY", "BACKUPS", "SICHERUNGEN"),
        ["Set.Export"] = ("Exportovat zálohu", "Export a backup", "Sicherung exportieren"),
        ["Set.Import"] = (
            "Obnovit ze zálohy",
            "Restore from backup",
            "Aus Sicherung wiederherstellen"
        ),
        ["Set.OpenFolder"] = ("Otevřít složku", "Open folder", "Ordner öffnen"),
        ["Set.Backups.Note"] = (
            "Před každou změnou se automaticky ukládá zašifrovaná kopie trezoru (posledních 20). Export si zkopíruj i mimo tento počítač — bez zálohy a hlavního hesla data neobnovíš.",
            "An encrypted copy of the vault is saved before every change (the last 20 are kept). Keep an export outside this computer — without a backup and the master password the data cannot be recovered.",
            "Vor jeder Änderung wird eine verschlüsselte Kopie gespeichert (die letzten 20). Bewahre einen Export außerhalb dieses Rechners auf — ohne Sicherung und Hauptpasswort sind die Daten verloren."
        ),

        ["Set.Security"] = ("ZABEZPEČENÍ", "SECURITY", "SICHERHEIT"),
        ["Set.ChangePassword"] = (
            "Změnit hlavní heslo",
            "Change master password",
            "Hauptpasswort ändern"
        ),
        ["Set.Recovery.New"] = (
            "Nový záchranný kód",
            "New recovery code",
            "Neuer Wiederherstellungscode"
        ),
        ["Set.Recovery.Create"] = (
            "Vytvořit záchranný kód",
            "Create a recovery code",
            "Wiederherstellungscode erstellen"
        ),
        ["Set.Recovery.Has"] = (
            "Záchranný kód k tomuhle trezoru existuje. Nový kód vyrobíš, když si nejsi jistý, kdo ten starý viděl — předchozí tím přestane platit.",
            "This vault has a recovery code. Create a new one if you're unsure who has seen the old one — the previous code stops working.",
            "Für diesen Tresor gibt es einen Wiederherstellungscode. Erzeuge einen neuen, wenn du unsicher bist, wer den alten kennt — der bisherige verliert dann seine Gültigkeit."
        ),
        ["Set.Recovery.None"] = (
            "Trezor zatím nemá záchranný kód. Bez něj je zapomenuté hlavní heslo konec — data už nikdo neotevře.",
            "This vault has no recovery code yet. Without one, a forgotten master password is final — nobody can open the data.",
            "Dieser Tresor hat noch keinen Wiederherstellungscode. Ohne ihn ist ein vergessenes Hauptpasswort endgültig — niemand kann die Daten öffnen."
        ),
        ["Set.Wipe"] = (
            "Smazat celý trezor",
            "Delete the whole vault",
            "Gesamten Tresor löschen"
        ),
        ["Set.Exit"] = (
            "Ukončit aplikaci",
            "Quit the app",
            "App beenden"
        ),
        ["Set.Exit.Tip"] = (
            "Zavře i to, co běží v oznamovací oblasti",
            "Also closes what runs in the notification area",
            "Schließt auch das, was im Infobereich läuft"
        ),
        ["Set.Exit.Title"] = (
            "Ukončit Trezor hesel?",
            "Quit Password Vault?",
            "Passwort-Tresor beenden?"
        ),
        ["Set.Exit.Body"] = (
            "Zavře se i to, co běží v oznamovací oblasti. Systémové zkratky přestanou fungovat, dokud aplikaci znovu nespustíš.",
            "This also closes what runs in the notification area. The global shortcuts stop working until you start the app again.",
            "Damit wird auch der Teil im Infobereich beendet. Die systemweiten Kürzel funktionieren erst wieder nach einem Neustart der App."
        ),
        ["Set.Info"] = (
            "Trezor: {0}\nVelikost: {1} kB   ·   položek: {2}   ·   záloh: {3}\nŠifrování: AES-256-GCM, klíč z hesla přes PBKDF2-SHA256 ({4} iterací)",
            "Vault: {0}\nSize: {1} kB   ·   entries: {2}   ·   backups: {3}\nEncryption: AES-256-GCM, key from the password via PBKDF2-SHA256 ({4} iterations)",
            "Tresor: {0}\nGröße: {1} kB   ·   Einträge: {2}   ·   Sicherungen: {3}\nVerschlüsselung: AES-256-GCM, Schlüssel aus dem Passwort über PBKDF2-SHA256 ({4} Iterationen)"
        ),

        // ---------------------------------------------------------------------
        // Backup (export / restore)
        // ---------------------------------------------------------------------
        ["Backup.Save.Title"] = (
            "Uložit zálohu trezoru",
            "Save a vault backup",
            "Tresor-Sicherung speichern"
        ),
        ["Backup.Saved.Title"] = ("Záloha uložena", "Backup saved", "Sicherung gespeichert"),
        ["Backup.Saved.Body"] = (
            "Soubor je zašifrovaný stejným hlavním heslem jako trezor.\n\n{0}",
            "The file is encrypted with the same master password as the vault.\n\n{0}",
            "Die Datei ist mit demselben Hauptpasswort verschlüsselt wie der Tresor.\n\n{0}"
        ),
        ["Backup.Export.Failed"] = (
            "Export selhal",
            "Export failed",
            "Export fehlgeschlagen"
        ),
        ["Backup.Pick"] = (
            "Vybrat zálohu trezoru",
            "Choose a vault backup",
            "Tresor-Sicherung auswählen"
        ),
        ["Backup.Filter"] = (
            "Záloha trezoru (*.tzr;*.json)|*.tzr;*.json|Všechny soubory (*.*)|*.*",
            "Vault backup (*.tzr;*.json)|*.tzr;*.json|All files (*.*)|*.*",
            "Tresor-Sicherung (*.tzr;*.json)|*.tzr;*.json|Alle Dateien (*.*)|*.*"
        ),
        ["Backup.SaveFilter"] = (
            "Záloha trezoru (*.tzr)|*.tzr|JSON (*.json)|*.json",
            "Vault backup (*.tzr)|*.tzr|JSON (*.json)|*.json",
            "Tresor-Sicherung (*.tzr)|*.tzr|JSON (*.json)|*.json"
        ),
        ["Backup.Restore.Title"] = (
            "Obnovit ze zálohy?",
            "Restore from backup?",
            "Aus Sicherung wiederherstellen?"
        ),
        ["Backup.Restore.Body"] = (
            "Současný obsah trezoru bude nahrazen zálohou. Aktuální stav se před tím uloží do složky záloh.",
            "The current vault content will be replaced by the backup. The present state is saved to the backups folder first.",
            "Der aktuelle Tresorinhalt wird durch die Sicherung ersetzt. Der jetzige Stand wird vorher im Sicherungsordner abgelegt."
        ),
        ["Backup.Restore.Pick"] = ("Vybrat soubor", "Choose a file", "Datei auswählen"),
        ["Backup.Ask.Title"] = ("Heslo k záloze", "Backup password", "Passwort der Sicherung"),
        ["Backup.Ask.Body"] = (
            "Zadej hlavní heslo, kterým byla záloha vytvořena.",
            "Enter the master password the backup was created with.",
            "Gib das Hauptpasswort ein, mit dem die Sicherung erstellt wurde."
        ),
        ["Backup.Ask.Replace"] = (
            "Zadej hlavní heslo, kterým byla záloha vytvořena. Nahradí současný obsah trezoru.",
            "Enter the master password the backup was created with. It will replace the current vault content.",
            "Gib das Hauptpasswort der Sicherung ein. Der aktuelle Tresorinhalt wird ersetzt."
        ),
        ["Backup.Restored.Title"] = ("Obnoveno", "Restored", "Wiederhergestellt"),
        ["Backup.Restored.Body"] = (
            "Trezor teď obsahuje {0} položek.\n\nPozor: hlavní heslo je nově to, kterým byla záloha zašifrovaná.",
            "The vault now holds {0} entries.\n\nNote: the master password is now the one the backup was encrypted with.",
            "Der Tresor enthält jetzt {0} Einträge.\n\nHinweis: Das Hauptpasswort ist nun jenes, mit dem die Sicherung verschlüsselt wurde."
        ),
        ["Backup.Bad.Title"] = (
            "Nelze otevřít",
            "Cannot open",
            "Kann nicht geöffnet werden"
        ),
        ["Backup.Bad.Password"] = (
            "Špatné heslo, nebo je soubor poškozený.",
            "Wrong password, or the file is damaged.",
            "Falsches Passwort oder die Datei ist beschädigt."
        ),
        ["Backup.Bad.File"] = (
            "Soubor není platná záloha trezoru.\n\n{0}",
            "The file is not a valid vault backup.\n\n{0}",
            "Die Datei ist keine gültige Tresor-Sicherung.\n\n{0}"
        ),

        // ---------------------------------------------------------------------
        // Change master password
        // ---------------------------------------------------------------------
        ["Pass.Change.Title"] = (
            "Změna hlavního hesla",
            "Change master password",
            "Hauptpasswort ändern"
        ),
        ["Pass.Change.Body"] = (
            "Nejdřív potvrď současné heslo.",
            "Confirm your current password first.",
            "Bestätige zuerst das aktuelle Passwort."
        ),
        ["Pass.Current"] = (
            "Současné heslo",
            "Current password",
            "Aktuelles Passwort"
        ),
        ["Pass.New.Title"] = (
            "Nové hlavní heslo",
            "New master password",
            "Neues Hauptpasswort"
        ),
        ["Pass.New.Body"] = (
            "Starší zálohy zůstanou zašifrované původním heslem.",
            "Older backups stay encrypted with the previous password.",
            "Ältere Sicherungen bleiben mit dem bisherigen Passwort verschlüsselt."
        ),
        ["Pass.New"] = ("Nové heslo", "New password", "Neues Passwort"),
        ["Pass.Wrong.Title"] = ("Nesouhlasí", "Doesn't match", "Stimmt nicht"),
        ["Pass.Wrong.Body"] = (
            "Hlavní heslo není správné.",
            "The master password is not correct.",
            "Das Hauptpasswort ist nicht korrekt."
        ),
        ["Pass.Changed.Title"] = ("Hotovo", "Done", "Fertig"),
        ["Pass.Changed.Body"] = (
            "Hlavní heslo bylo změněno.",
            "The master password has been changed.",
            "Das Hauptpasswort wurde geändert."
        ),
        ["Pass.Ask.Empty"] = ("Zadej heslo.", "Enter a password.", "Gib ein Passwort ein."),
        ["Pass.Ask.Short"] = (
            "Heslo musí mít aspoň {0} znaků.",
            "The password needs at least {0} characters.",
            "Das Passwort braucht mindestens {0} Zeichen."
        ),
        ["Pass.Again"] = (
            "Heslo znovu",
            "Password again",
            "Passwort wiederholen"
        ),
        ["Pass.Label"] = ("Heslo", "Password", "Passwort"),

        // ---------------------------------------------------------------------
        // Destructive confirmations
        // ---------------------------------------------------------------------
        ["Wipe.Title"] = (
            "Smazat celý trezor?",
            "Delete the whole vault?",
            "Gesamten Tresor löschen?"
        ),
        ["Wipe.Body"] = (
            "Smaže se soubor trezoru i všechny automatické zálohy v něm. Bez vlastního exportu jsou data nenávratně pryč.",
            "The vault file and all automatic backups inside it will be deleted. Without your own export the data is gone for good.",
            "Die Tresordatei und alle automatischen Sicherungen darin werden gelöscht. Ohne eigenen Export sind die Daten endgültig weg."
        ),
        ["Wipe.Ok"] = (
            "Smazat vše",
            "Delete everything",
            "Alles löschen"
        ),
        ["Wipe.Sure.Title"] = ("Určitě?", "Are you sure?", "Sicher?"),
        ["Wipe.Sure.Body"] = (
            "Poslední varování — tohle nejde vrátit zpět.",
            "Last warning — this cannot be undone.",
            "Letzte Warnung — das lässt sich nicht rückgängig machen."
        ),
        ["Wipe.Sure.Ok"] = ("Ano, smazat", "Yes, delete", "Ja, löschen"),
        ["Wipe.Failed"] = (
            "Smazání selhalo",
            "Deletion failed",
            "Löschen fehlgeschlagen"
        ),

        ["StartOver.Title"] = (
            "Zahodit trezor a začít znovu?",
            "Discard the vault and start over?",
            "Tresor verwerfen und neu beginnen?"
        ),
        ["StartOver.Body"] = (
            "Smaže se soubor trezoru i všechny automatické zálohy. Všechny uložené položky budou nenávratně pryč — bez hlavního hesla je totiž nikdo neotevře.\n\nPokud si na heslo ještě chceš vzpomenout, zavři tohle okno a zkus to později.",
            "The vault file and all automatic backups will be deleted. Every stored entry is gone for good — without the master password nobody can open them anyway.\n\nIf you still want to recall the password, close this window and try later.",
            "Die Tresordatei und alle automatischen Sicherungen werden gelöscht. Alle Einträge sind endgültig weg — ohne Hauptpasswort kann sie ohnehin niemand öffnen.\n\nWenn du dich noch an das Passwort erinnern willst, schließe dieses Fenster und versuche es später."
        ),
        ["StartOver.Ok"] = (
            "Smazat a začít znovu",
            "Delete and start over",
            "Löschen und neu beginnen"
        ),

        // ---------------------------------------------------------------------
        // Recovery code
        // ---------------------------------------------------------------------
        ["Rec.Code.Title"] = (
            "Záchranný kód",
            "Recovery code",
            "Wiederherstellungscode"
        ),
        ["Rec.Code.New"] = (
            "Nový záchranný kód",
            "New recovery code",
            "Neuer Wiederherstellungscode"
        ),
        ["Rec.Code.Fresh"] = (
            "Trezor je hotový — ulož si záchranný kód",
            "The vault is ready — save your recovery code",
            "Der Tresor ist fertig — sichere deinen Wiederherstellungscode"
        ),
        ["Rec.Code.ForVault"] = (
            "Záchranný kód pro tvůj trezor",
            "Recovery code for your vault",
            "Wiederherstellungscode für deinen Tresor"
        ),
        ["Rec.Code.Explain1"] = (
            "Tímhle kódem otevřeš trezor, i kdybys zapomněl hlavní heslo — a pak si nastavíš nové.",
            "This code opens the vault even if you forget the master password — you then set a new one.",
            "Mit diesem Code öffnest du den Tresor auch bei vergessenem Hauptpasswort — danach legst du ein neues fest."
        ),
        ["Rec.Code.Explain2"] = (
            "Ulož si ho teď, mimo tenhle počítač.",
            "Save it now, somewhere other than this computer.",
            "Sichere ihn jetzt — außerhalb dieses Computers."
        ),
        ["Rec.Code.Explain3"] = (
            "Podruhé ho nikde nepřečteš, zobrazit se dá jen znovu vygenerovaný. Kdo ho má, dostane se do trezoru.",
            "You cannot read it again later; only a newly generated one can be shown. Anyone holding it can open the vault.",
            "Später lässt er sich nicht erneut anzeigen — nur ein neu erzeugter. Wer ihn hat, kommt in den Tresor."
        ),
        ["Rec.Code.SaveFile"] = (
            "Uložit do souboru",
            "Save to a file",
            "In Datei speichern"
        ),
        ["Rec.Code.Mail"] = (
            "Poslat e-mailem",
            "Send by e-mail",
            "Per E-Mail senden"
        ),
        ["Rec.Code.Confirm"] = (
            "Kód mám uložený na bezpečném místě",
            "I have saved the code somewhere safe",
            "Ich habe den Code sicher gespeichert"
        ),
        ["Rec.Code.Copied"] = (
            "Kód je ve schránce — vlož ho někam, kde ho najdeš i za rok.",
            "The code is in the clipboard — paste it somewhere you'll still find in a year.",
            "Der Code ist in der Zwischenablage — füge ihn dort ein, wo du ihn auch in einem Jahr findest."
        ),
        ["Rec.Code.NoClipboard"] = (
            "Schránka není dostupná, zkus uložení do souboru.",
            "The clipboard is unavailable, try saving to a file.",
            "Die Zwischenablage ist nicht verfügbar, versuche das Speichern in eine Datei."
        ),
        ["Rec.Code.SavedTo"] = (
            "Uloženo: {0}",
            "Saved: {0}",
            "Gespeichert: {0}"
        ),
        ["Rec.Code.SaveTitle"] = (
            "Uložit záchranný kód",
            "Save the recovery code",
            "Wiederherstellungscode speichern"
        ),
        ["Rec.Code.SaveFailed"] = (
            "Uložení selhalo",
            "Saving failed",
            "Speichern fehlgeschlagen"
        ),
        ["Rec.Code.Mail.Title"] = (
            "Poslat kód e-mailem?",
            "Send the code by e-mail?",
            "Code per E-Mail senden?"
        ),
        ["Rec.Code.Mail.Body"] = (
            "Otevře se tvůj e-mailový program s předvyplněnou zprávou.\n\nBer v potaz, že kód pak bude ležet ve schránce: kdo se dostane do tvého e-mailu, dostane se i do trezoru. Pro vlastní archiv je to praktické, jako jediné místo uložení riskantní.",
            "Your e-mail program will open with a prefilled message.\n\nKeep in mind the code then sits in your mailbox: whoever gets into your e-mail gets into the vault. Handy as an extra copy, risky as the only one.",
            "Dein E-Mail-Programm öffnet sich mit einer vorbereiteten Nachricht.\n\nBedenke: Der Code liegt dann im Postfach — wer in deine E-Mails kommt, kommt auch in den Tresor. Als zusätzliche Kopie praktisch, als einzige riskant."
        ),
        ["Rec.Code.Mail.Ok"] = (
            "Rozumím, otevřít e-mail",
            "Understood, open e-mail",
            "Verstanden, E-Mail öffnen"
        ),
        ["Rec.Code.Mail.Opened"] = (
            "E-mailový program otevřen — nezapomeň zprávu opravdu odeslat.",
            "E-mail program opened — don't forget to actually send the message.",
            "E-Mail-Programm geöffnet — vergiss nicht, die Nachricht wirklich zu senden."
        ),
        ["Rec.Code.Mail.Failed"] = (
            "Nepodařilo se otevřít e-mailový program. Zkus uložení do souboru.",
            "The e-mail program could not be opened. Try saving to a file instead.",
            "Das E-Mail-Programm konnte nicht geöffnet werden. Versuche das Speichern in eine Datei."
        ),
        ["Rec.Code.Mail.Subject"] = (
            "Trezor hesel — záchranný kód",
            "Password Vault — recovery code",
            "Passwort-Tresor — Wiederherstellungscode"
        ),

        ["Rec.Use.Title"] = (
            "Zapomenuté hlavní heslo",
            "Forgotten master password",
            "Vergessenes Hauptpasswort"
        ),
        ["Rec.Use.Body"] = (
            "Zadej záchranný kód, který sis uložil při zakládání trezoru. Na velikosti písmen ani na pomlčkách nezáleží.",
            "Enter the recovery code you saved when creating the vault. Letter case and dashes don't matter.",
            "Gib den Wiederherstellungscode ein, den du beim Anlegen des Tresors gesichert hast. Groß-/Kleinschreibung und Bindestriche spielen keine Rolle."
        ),
        ["Rec.Use.Label"] = (
            "ZÁCHRANNÝ KÓD",
            "RECOVERY CODE",
            "WIEDERHERSTELLUNGSCODE"
        ),
        ["Rec.Use.Remaining"] = (
            "Zbývá {0} z {1} znaků",
            "{0} of {1} characters left",
            "Noch {0} von {1} Zeichen"
        ),
        ["Rec.Use.Complete"] = (
            "Kód je kompletní",
            "The code is complete",
            "Der Code ist vollständig"
        ),
        ["Rec.Use.Unlock"] = (
            "Odemknout kódem",
            "Unlock with the code",
            "Mit Code entsperren"
        ),
        ["Rec.Use.Checking"] = ("Ověřuji…", "Checking…", "Prüfe…"),

        ["Rec.Use.Wrong"] = (
            "Tenhle kód k trezoru nepatří. Zkontroluj, jestli jsi opsal všechny znaky.",
            "This code doesn't belong to the vault. Check that you copied every character.",
            "Dieser Code gehört nicht zu diesem Tresor. Prüfe, ob du alle Zeichen übernommen hast."
        ),
        ["Rec.Use.NewPass"] = (
            "Trezor je odemčený. Nastav si nové hlavní heslo — tím starým se už nedostaneš dovnitř.",
            "The vault is open. Set a new master password — the old one no longer gets you in.",
            "Der Tresor ist offen. Lege ein neues Hauptpasswort fest — mit dem alten kommst du nicht mehr hinein."
        ),
        ["Rec.Use.NoPass"] = (
            "Bez nového hesla nejde pokračovat — trezor zůstal zamčený.",
            "Without a new password there's no way forward — the vault stayed locked.",
            "Ohne neues Passwort geht es nicht weiter — der Tresor bleibt gesperrt."
        ),
        ["Rec.Use.SaveFailed"] = (
            "Nové heslo se nepodařilo uložit:\n\n{0}",
            "The new password could not be saved:\n\n{0}",
            "Das neue Passwort konnte nicht gespeichert werden:\n\n{0}"
        ),
        ["Rec.Done.Title"] = ("Hotovo", "Done", "Fertig"),
        ["Rec.Done.Body"] = (
            "Trezor je odemčený a hlavní heslo je nastavené na to nové.\n\nZáchranný kód platí dál — pokud máš podezření, že ho zná někdo další, vyrob si nový v Nastavení → Zabezpečení.",
            "The vault is open and the master password is now the new one.\n\nThe recovery code still works — if you suspect someone else knows it, create a new one in Settings → Security.",
            "Der Tresor ist offen und das Hauptpasswort ist das neue.\n\nDer Wiederherstellungscode gilt weiter — falls ihn jemand kennen könnte, erzeuge unter Einstellungen → Sicherheit einen neuen."
        ),

        // ---------------------------------------------------------------------
        // Offer for vaults that predate recovery codes
        // ---------------------------------------------------------------------
        ["Rec.Offer.Title"] = (
            "Vytvořit záchranný kód?",
            "Create a recovery code?",
            "Wiederherstellungscode erstellen?"
        ),
        ["Rec.Offer.Body"] = (
            "Tenhle trezor vznikl dřív, než existovaly záchranné kódy. Bez kódu znamená zapomenuté hlavní heslo nenávratnou ztrátu všech položek.\n\nVytvořením kódu se nic nezmění na tom, jak se přihlašuješ — jen získáš druhý klíč pro nouzi.",
            "This vault was created before recovery codes existed. Without one, a forgotten master password means losing every entry for good.\n\nCreating a code changes nothing about how you sign in — it just gives you a second key for emergencies.",
            "Dieser Tresor entstand, bevor es Wiederherstellungscodes gab. Ohne Code bedeutet ein vergessenes Hauptpasswort den endgültigen Verlust aller Einträge.\n\nAm Anmelden ändert der Code nichts — du bekommst nur einen zweiten Schlüssel für den Notfall."
        ),
        ["Rec.Offer.Ok"] = (
            "Vytvořit kód",
            "Create the code",
            "Code erstellen"
        ),
        ["Rec.Ask.Create"] = (
            "Potvrď hlavní heslo. Kód pak trezor otevře i bez něj, kdybys ho zapomněl.",
            "Confirm the master password. The code will then open the vault without it if you forget.",
            "Bestätige das Hauptpasswort. Der Code öffnet den Tresor dann auch ohne es, falls du es vergisst."
        ),
        ["Rec.Ask.Reset"] = (
            "Potvrď hlavní heslo. Vyrobí se nový kód a ten předchozí okamžitě přestane platit.",
            "Confirm the master password. A new code is created and the previous one stops working immediately.",
            "Bestätige das Hauptpasswort. Ein neuer Code wird erzeugt, der bisherige verliert sofort seine Gültigkeit."
        ),

        ["Rec.File.Header"] = (
            "TREZOR HESEL — ZÁCHRANNÝ KÓD",
            "PASSWORD VAULT — RECOVERY CODE",
            "PASSWORT-TRESOR — WIEDERHERSTELLUNGSCODE"
        ),
        ["Rec.File.Body"] = (
            "Tímhle kódem otevřeš trezor, když zapomeneš hlavní heslo.\nPo odemčení si rovnou nastav nové heslo.\n\nKdo má tenhle kód, dostane se ke všem tvým heslům.\nUlož ho mimo počítač s trezorem — vytištěný, v sejfu,\nu někoho blízkého nebo ve druhém správci hesel.",
            "This code opens the vault when you forget the master password.\nSet a new password right after unlocking.\n\nAnyone holding this code can reach all your passwords.\nKeep it away from the computer with the vault — printed, in a safe,\nwith someone you trust, or in a second password manager.",
            "Mit diesem Code öffnest du den Tresor, wenn du das Hauptpasswort vergisst.\nLege direkt nach dem Entsperren ein neues Passwort fest.\n\nWer diesen Code hat, erreicht alle deine Passwörter.\nBewahre ihn getrennt vom Computer mit dem Tresor auf — ausgedruckt, im Safe,\nbei einer Vertrauensperson oder in einem zweiten Passwortmanager."
        ),
        ["Rec.File.Created"] = (
            "Vytvořeno: {0}",
            "Created: {0}",
            "Erstellt: {0}"
        ),
        ["Rec.File.Vault"] = (
            "Trezor:    {0}",
            "Vault:     {0}",
            "Tresor:    {0}"
        ),

        // ---------------------------------------------------------------------
        // About
        // ---------------------------------------------------------------------
        ["About.Title"] = ("O aplikaci", "About", "Über"),
        ["About.Version"] = ("verze {0}", "version {0}", "Version {0}"),
        ["About.Tagline"] = (
            "Správce hesel pro Windows. Data zůstávají v šifrovaném souboru na tomhle počítači — žádný cloud, žádné účty, žádná telemetrie.",
            "A password manager for Windows. Your data stays in an encrypted file on this computer — no cloud, no accounts, no telemetry.",
            "Ein Passwortmanager für Windows. Deine Daten bleiben in einer verschlüsselten Datei auf diesem Rechner — keine Cloud, keine Konten, keine Telemetrie."
        ),
        ["About.Author"] = ("Autor", "Author", "Autor"),
        ["About.Build"] = ("Sestaveno", "Built", "Erstellt"),
        ["About.Crypto"] = ("Šifrování", "Encryption", "Verschlüsselung"),
        ["About.Runtime"] = ("Běží na", "Runs on", "Läuft auf"),
        ["About.DataFolder"] = ("Složka s daty", "Data folder", "Datenordner"),
        ["About.CopyInfo"] = ("Kopírovat údaje", "Copy details", "Details kopieren"),
        ["About.NoFolder"] = (
            "Nelze otevřít složku",
            "Cannot open the folder",
            "Ordner kann nicht geöffnet werden"
        ),

        // ---------------------------------------------------------------------
        // Errors
        // ---------------------------------------------------------------------
        ["Err.Title"] = ("Neočekávaná chyba", "Unexpected error", "Unerwarteter Fehler"),
        ["Err.Body"] = (
            "{0}\n\nAplikace se pokusí pokračovat dál.",
            "{0}\n\nThe app will try to carry on.",
            "{0}\n\nDie App versucht weiterzulaufen."
        ),
        ["Err.SaveFailed.Title"] = (
            "Uložení selhalo",
            "Saving failed",
            "Speichern fehlgeschlagen"
        ),
        ["Err.SaveFailed.Body"] = (
            "Změny se nepodařilo zapsat na disk:\n\n{0}",
            "The changes could not be written to disk:\n\n{0}",
            "Die Änderungen konnten nicht auf die Festplatte geschrieben werden:\n\n{0}"
        ),
        ["Err.Failed"] = (
            "Nepovedlo se",
            "It didn't work",
            "Hat nicht geklappt"
        ),
        ["Err.Registry"] = (
            "Zápis do registru se nezdařil.",
            "Writing to the registry failed.",
            "Das Schreiben in die Registry ist fehlgeschlagen."
        ),
    };
}
