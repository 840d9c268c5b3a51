/*
 * Supplies the Spanish kiosk texts by handing fixed strings to the Language base constructor,
 * which copies each into a public property. The class contains nothing else.
 */
namespace Sunshine.Classes.Language
{
    /// <summary>
    /// Adds no fields, overrides or logic, so it differs from Language only in the values given to
    /// its constructor.
    /// </summary>
    public class Spanish : Language
    {
        /// <summary>
        /// Arguments are matched by position, not by meaning. For example, the 35th to 38th strings
        /// (the four e-mail error messages) become MailError1 to MailError4 in that order, and the
        /// 44th and 45th become Count and SelectionCount. Reordering any of them compiles but shows
        /// the wrong text. Product titles are passed in English capitals, while the payment buttons
        /// are translated.
        /// </summary>
        public Spanish() : base("Escanee su código de barras", "El Popcorn no está disponible en este momento. Por favor, inténtelo de nuevo más tarde.", "Código de barras inválido. Por favor, inténtelo de nuevo.", "Longitud del código de barras corta. Por favor, inténtelo de nuevo.",
            "Verificando código de barras. Por favor, espere.", "La foto biométrica no está disponible en este momento. Por favor, inténtelo de nuevo más tarde.", "La Foto Divertida no está disponible en este momento. Por favor, inténtelo de nuevo más tarde.", "La Impresión de Fotos no está disponible en este momento. Por favor, inténtelo de nuevo más tarde.", "El Fotoroll no está disponible en este momento. Por favor, inténtelo de nuevo más tarde.",
            "Por favor, siga la plantilla de muestra.", "Imprimir", "Tomar foto", "Preparando su foto", "Intentar de nuevo", "Toque para desbloquear", "Mire a la cámara", "No se harán reembolsos"
            , "No se proporcionará cambio", "Total", "Pagado", "Restante", "Realice pagos individuales por el importe indicado", "Sólo se aceptan billetes", "Seleccione un país para continuar"
            , "Continúe su transacción desde el dispositivo POS.", "Continuar", "Seleccione el tipo de documento", "Ingrese el código de barras", "No se pudo conectar con el servidor del gateway", "Ingrese la información"
            , "Se ha enviado su foto digital", "No se puede imprimir su foto debido a las siguientes razones", "Tomar de nuevo", "Ingrese una dirección de correo electrónico para recibir una foto digital", "No se pudo enviar el correo electrónico. Por favor, inténtelo de nuevo", "La dirección de correo electrónico no tiene el formato correcto"
            , "Se produjo un error. Por favor, contacte a help@kiosk-support.example", "La dirección de correo electrónico no puede estar vacía. Por favor, inténtelo de nuevo",
             "FUNNY PHOTO", "PASSPORT, VISA  ID PHOTO", "PHOTO PRINT", "POPCORN", "PHOTOROLL", "Cantidad", "Seleccione la cantidad de impresiones", "No estoy interesado/a", "Aceptar", "Oferta especial para usted",
        "Foto digital", "Enviar correo electrónico", "Gratis", "Seleccione el método de pago", "EFECTIVO", "CÓDIGO DE BARRAS", "TARJETA DE CRÉDITO",
        "CÓDIGO DE BARRAS (API)", "Seleccione una plantilla", "Preparando su foto", "Para recibir una foto digital",
        "Suba una foto escaneando el código QR desde su teléfono móvil", "Reglas de la foto biométrica", "Su sesión se cerrará debido a inactividad. ¿Desea continuar?")
        {

        }
    }
}
