/*
 * Defines the Italian texts, which are handed in one positional call to the Language constructor
 * and copied into its public properties.
 */
namespace Sunshine.Classes.Language
{
    /// <summary>
    /// Carries no state of its own, so its instances differ from Language only in the stored
    /// strings.
    /// </summary>
    public class Italian : Language
    {
        /// <summary>
        /// The 62 arguments follow the base parameter order. For example, the 17th (the no-refunds
        /// notice) lands in CashInfo1 and the 23rd (the banknotes-only notice) lands in CashInfo4.
        /// Product titles are left in English capitals, and the preparing-photo phrase is repeated
        /// for PhotoReady and PrinterInfo. Payment5 is not passed at all, because the base
        /// constructor fixes it.
        /// </summary>
        public Italian() : base("Scansiona il tuo codice a barre", "Le Popcorn non è al momento disponibile, riprova più tardi.", "Codice a barre non valido, riprova.", "Lunghezza del codice a barre troppo breve, riprova.",
            "Verifica del codice a barre in corso, attendere prego.", "La foto biometrica non è al momento disponibile, riprova più tardi.", "La Foto Divertente non è al momento disponibile, riprova più tardi.", "La Stampa delle Foto non è al momento disponibile, riprova più tardi.", "Il Fotoroll non è al momento disponibile, riprova più tardi.",
            "Segui il modello di esempio.", "Stampa", "Scatta una foto", "Preparazione della tua foto", "Riprova", "Tocca per sbloccare", "Guarda la fotocamera", "Non verranno effettuati rimborsi"
            , "Non verrà fornito il resto", "Totale", "Pagato", "Residuo", "Effettua pagamenti singoli per l'importo indicato", "Sono accettate solo banconote", "Seleziona un paese per procedere"
            , "Continua la tua transazione dal dispositivo POS.", "Continua", "Seleziona il tipo di documento", "Inserisci il codice a barre", "Impossibile connettersi al server del gateway", "Inserisci le informazioni"
            , "La tua foto digitale è stata inviata", "La tua foto non può essere stampata a causa dei seguenti motivi", "Ripeti", "Inserisci un indirizzo email per ricevere una foto digitale", "Impossibile inviare l'email, riprova", "L'indirizzo email non è nel formato corretto"
            , "Si è verificato un errore, contatta help@kiosk-support.example", "L'indirizzo email non può essere vuoto, riprova",
             "FUNNY PHOTO", "PASSPORT, VISA  ID PHOTO", "PHOTO PRINT", "POPCORN", "PHOTOROLL", "Quantità", "Seleziona la quantità di stampa", "Non sono interessato/a",
        "Accetta", "Offerta speciale per te", "Foto digitale", "Invia email", "Gratis", "Seleziona il metodo di pagamento", "CONTANTI", "CODICE A BARRE",
        "CARTA DI CREDITO", "CODICE A BARRE (API)", "Seleziona un modello", "Preparazione della tua foto", "Per ricevere una foto digitale",
        "Carica una foto scannerizzando il codice QR dal tuo telefono cellulare", "Regole per la foto biometrica", "La sessione verrà interrotta a causa di inattività. Vuoi continuare?")
        {

        }
    }
}
