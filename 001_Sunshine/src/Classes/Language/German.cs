/*
 * Builds the German set of kiosk texts by handing fixed German strings to the shared Language
 * constructor, which copies each one into a named property. The class adds no members or logic of
 * its own, so every value comes from this single base call.
 */
namespace Sunshine.Classes.Language
{
    /// <summary>
    /// Each new German() yields a separate object whose public setters still allow single texts to
    /// be replaced after construction.
    /// </summary>
    public class German : Language
    {
        /// <summary>
        /// Arguments bind only by position to the 62 base parameters. Inserting or moving one
        /// string shifts every later text into the wrong property without a compile error. The same
        /// German phrase is passed 13th and 58th, which fills both PhotoReady and PrinterInfo. The
        /// five product titles are passed in English capitals, while the payment buttons are
        /// translated.
        /// </summary>
        public German() : base("Scannen Sie Ihren Barcode", "Das Popcorn ist derzeit nicht verfügbar. Bitte versuchen Sie es später erneut.", "Ungültiger Barcode. Bitte versuchen Sie es erneut.", "Kurze Barcode-Länge. Bitte versuchen Sie es erneut.",
            "Barcode wird überprüft. Bitte warten Sie.", "Biometrisches Foto ist derzeit nicht verfügbar. Bitte versuchen Sie es später erneut.", "Lustiges Foto ist derzeit nicht verfügbar. Bitte versuchen Sie es später erneut.", "Fotodruck ist derzeit nicht verfügbar. Bitte versuchen Sie es später erneut.", "Fotoroll ist derzeit nicht verfügbar. Bitte versuchen Sie es später erneut."
            , "Bitte folgen Sie der Muster-Vorlage.", "Drucken", "Foto aufnehmen", "Ihr Foto wird vorbereitet", "Erneut versuchen", "Zum Entsperren berühren", "Schauen Sie in die Kamera", "Es werden keine Rückerstattungen gewährt"
            , "Kein Wechselgeld wird herausgegeben", "Gesamt", "Bezahlt", "Verbleibend", "Bitte machen Sie einzelne Zahlungen in Höhe des Betrags", "Es werden nur Scheine akzeptiert", "Wählen Sie ein Land, um fortzufahren"
            , "Setzen Sie Ihre Transaktion vom POS-Gerät aus fort.", "Weiter", "Wählen Sie den Dokumenttyp", "Geben Sie den Barcode ein", "Es konnte keine Verbindung zum Gateway-Server hergestellt werden", "Geben Sie Informationen ein"
            , "Ihr digitales Foto wurde gesendet", "Ihr Foto kann aus folgenden Gründen nicht gedruckt werden", "Erneut aufnehmen", "Geben Sie eine E-Mail-Adresse ein, um ein digitales Foto zu erhalten", "Die E-Mail konnte nicht gesendet werden. Bitte versuchen Sie es erneut", "Die E-Mail-Adresse hat nicht das richtige Format"
            , "Es ist ein Fehler aufgetreten. Bitte kontaktieren Sie help@kiosk-support.example", "Die E-Mail-Adresse darf nicht leer sein. Bitte versuchen Sie es erneut",
             "FUNNY PHOTO", "PASSPORT, VISA  ID PHOTO", "PHOTO PRINT", "POPCORN", "PHOTOROLL", "Stck", "Wählen Sie die Druckmenge aus",
        "Ich bin nicht interessiert", "Akzeptieren", "Sonderangebot für Sie", "Digitales Foto", "E-Mail senden", "Kostenlos",
        "Wählen Sie die Zahlungsmethode", "BARGELD", "BARCODE", "KREDITKARTE", "BARCODE (API)",
        "Wählen Sie eine Vorlage aus", "Ihr Foto wird vorbereitet", "Um ein digitales Foto zu erhalten",
        "Laden Sie ein Foto hoch, indem Sie den QR-Code von Ihrem Mobiltelefon scannen",
        "Biometrische Foto-Regeln", "Ihre Sitzung wird aufgrund von Inaktivität beendet. Möchten Sie fortsetzen?")
        {

        }
    }
}
