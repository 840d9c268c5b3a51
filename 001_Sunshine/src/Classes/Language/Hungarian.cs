/*
 * Supplies the Hungarian texts for the kiosk by passing fixed strings to the Language base
 * constructor, which stores them in properties. Nothing else is declared here.
 */
namespace Sunshine.Classes.Language
{
    /// <summary>
    /// Adds no fields or overrides, so it behaves exactly like Language apart from the values
    /// chosen in its constructor.
    /// </summary>
    public class Hungarian : Language
    {
        /// <summary>
        /// The order must match the base parameter list exactly, because arguments are matched by
        /// position and not by meaning. For instance, the 28th string becomes GatewayInfo and the
        /// 29th becomes GatewayErrorInfo. The preparing-photo phrase appears twice, once for
        /// PhotoReady and once for PrinterInfo. Product titles stay in English, while the quantity
        /// label, the payment method buttons and the API barcode variant are given in Hungarian.
        /// </summary>
        public Hungarian() : base("Olvasd be a vonalkódot", "A Popcorn jelenleg nem elérhető, kérlek próbáld újra később.", "Érvénytelen vonalkód, kérlek próbáld újra.", "Rövid vonalkód hossz, kérlek próbáld újra.",
            "Vonalkód ellenőrzése, kérlek várj.", "A biometrikus fotó jelenleg nem elérhető, kérlek próbáld újra később.", "A vicces fotó jelenleg nem elérhető, kérlek próbáld újra később.", "A fotó nyomtatás jelenleg nem elérhető, kérlek próbáld újra később.", "A Fotoroll jelenleg nem elérhető, kérlek próbáld újra később.",
            "Kérlek kövesd a minta sablont.", "Nyomtatás", "Kép készítése", "A fotó készítése folyamatban", "Próbáld újra", "Érintsd meg a feloldáshoz", "Nézz a kamerába", "Nincs visszatérítés"
            , "Nem biztosítunk visszajáró összeget", "Teljes összeg", "Fizetve", "Hátralévő összeg", "Kérlek egyenként fizess az összegnek megfelelően", "Csak papírpénzt fogadunk el", "Válassz országot a folytatáshoz"
            , "Folytassa a tranzakciót a POS-eszközről.", "Folytatás", "Válassz dokumentum típust", "Add meg a vonalkódot", "Nem sikerült kapcsolódni a kapu szerverhez", "Add meg az információt",
            "A digitális fotódat elküldtük", "A fotódat nem lehet kinyomtatni a következő okok miatt", "Készíts újabb fotót", "Add meg az e-mail címet a digitális fotó fogadásához", "Az e-mailt nem sikerült elküldeni, kérlek próbáld újra", "Az e-mail cím nem megfelelő formátumban van",
            "Hiba történt, kérlek lépj kapcsolatba a help@kiosk-support.example címen", "Az e-mail cím nem lehet üres, kérlek próbáld újra",
             "FUNNY PHOTO", "PASSPORT, VISA  ID PHOTO", "PHOTO PRINT", "POPCORN", "PHOTOROLL", "Mennyiség", "Válassz nyomtatási mennyiséget", "Nem érdekel",
        "Elfogadás", "Különleges ajánlat neked", "Digitális fotó", "E-mail küldése", "Ingyenes",  "Válassz fizetési módot", "KÉSZPÉNZ", "VONALKÓD", "HITELKÁRTYA", "VONALKÓD (API)", "Válassz sablont", "A fotó készítése folyamatban",
         "Digitális fotó fogadásához", "Tölts fel egy fotót a mobiltelefonodról szkennelve a QR kódot", "Biometrikus fotó szabályok",
        "A munkamenetedet a tevékenység hiánya miatt befejezzük. Szeretnél folytatni?")
        {

        }
    }
}
