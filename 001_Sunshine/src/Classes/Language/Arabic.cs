/*
 * Supplies the Arabic text for every kiosk prompt, label, button caption and error message by
 * passing one string per named parameter to the Language base constructor, and adds no members or
 * logic of its own. Screens that show these texts read them through whatever the base class
 * exposes, so this class only decides the words. Product titles such as the funny photo, photo
 * print and photoroll names are translated here, whereas some sibling language classes keep them
 * in English uppercase.
 */
namespace Sunshine.Classes.Language {
    /// <summary>
    /// Derives from Language and adds nothing but a parameterless constructor, so an instance is
    /// ready as soon as it is created and needs no further setup calls.
    /// </summary>
    public class Arabic : Language {
        /// <summary>
        /// Every argument is named, so the order need not follow the base parameter list. Each name
        /// must still match a base parameter exactly, and any base parameter without a default must
        /// be supplied, or this file fails to compile. Adding a new text to Language therefore
        /// means adding it here and in each sibling class. The strings are stored as written, and
        /// nothing here sets right-to-left layout. preparingYourPhoto and preparingYourPhotoLabel
        /// carry the same wording but are separate arguments, so editing one leaves the other
        /// unchanged.
        /// </summary>
        public Arabic() : base(
            scanYourBarcode: "مسح الباركود الخاص بك",
            popcornIsUnavailableTemporarily: "البوبكورن غير متاح حاليًا، يرجى المحاولة مرة أخرى في وقت لاحق.",
            invalidBarcode: "باركود غير صالح، يرجى المحاولة مرة أخرى.",
            shortBarcode: "طول الباركود قصير، يرجى المحاولة مرة أخرى.",
            checkingBarcode: "جارٍ التحقق من الباركود، يرجى الانتظار.",
            biometricPhotoIsUnavailableTemporarily: "صورة البيومترية غير متاحة حاليًا، يرجى المحاولة مرة أخرى في وقت لاحق.",
            funnyPhotoIsUnavailableTemporarily: "صورة مضحكة غير متاحة حاليًا، يرجى المحاولة مرة أخرى في وقت لاحق.",
            photoPrintIsUnavailableTemporarily: "طباعة الصور غير متاحة حاليًا، يرجى المحاولة مرة أخرى في وقت لاحق.",
            photorollIsUnavailableTemporarily: "فوتورول غير متاح حاليًا، يرجى المحاولة مرة أخرى في وقت لاحق.",
            plotTemplateSample: "يرجى اتباع نموذج القالب.",
            print: "طباعة",
            takePhoto: "التقاط صورة",
            preparingYourPhoto: "جارٍ تجهيز صورتك",
            tryAgain: "حاول مرة أخرى",
            touchToUnlock: "اضغط لفتح القفل",
            lookAtTheCamera: "انظر إلى الكاميرا",
            noRefundsWillBeGivenForLabel: "لن يتم استرداد المبلغ",
            noExchangeWillBeProvidedForLabel: "لن يتم توفير الباقي",
            totalLabel: "الإجمالي",
            paidLabel: "المدفوع",
            remainingLabel: "المتبقي",
            pleaseMakePayments: "يرجى الدفع بشكل فردي بمبلغ مماثل",
            noteOnlyAcceptsPaperMoney: "يتم قبول الأموال الورقية فقط",
            selectCountryToContinue: "اختر دولة للمتابعة",
            continueWithYourTransactionFromThe: "تابع معاملتك من جهاز نقاط البيع.",
            continueButton: "متابعة",
            selectDocumentType: "اختر نوع المستند",
            enterBarcode: "أدخل الباركود",
            unableToConnectToTheServerPleaseTryLater: "تعذر الاتصال بخادم البوابة",
            sentInformation: "أدخل المعلومات",
            digitalPhotoSentMessage: "تم إرسال الصورة الرقمية الخاصة بك",
            pictureCouldNotBePrintedMessage: "تعذر طباعة الصورة الخاصة بك للأسباب التالية",
            takeAgainButton: "التقاط مرة أخرى",
            sendMailMessage: "أدخل عنوان البريد الإلكتروني لاستلام الصورة الرقمية",
            errorEmailCouldNotBeSended: "تعذر إرسال البريد الإلكتروني، يرجى المحاولة مرة أخرى",
            errorEmailCheckFormatMessage: "عنوان البريد الإلكتروني غير صحيح",
            anErrorOccurredPleaseContactToMessage: "حدث خطأ، يرجى الاتصال بـ help@photokiosk.example",
            emailAddressEmptyErrorMessage: "لا يمكن أن يكون عنوان البريد الإلكتروني فارغًا، يرجى المحاولة مرة أخرى",
            funnyPhotoTitle: "صورة مضحكة",
            passportVisaAndIdPhotoTitle: "صورة جواز السفر والتأشيرة وبطاقة الهوية",
            photoPrintTitle: "طباعة الصور",
            popcornTitle: "البوبكورن",
            photoRollTitle: "فوتورول",
            quantityLabel: "الكمية",
            selectPrinterQuantity: "حدد كمية الطباعة",
            notInterestedCancelButton: "أنا غير مهتم",
            acceptButton: "قبول",
            specialOfferForYou: "عرض خاص بالنسبة لك",
            digitalPhotoColumn: "الصورة الرقمية",
            sendViaEmailButton: "إرسال بالبريد الإلكتروني",
            freeButton: "مجانًا",
            selectPaymentMethod: "حدد طريقة الدفع",
            cashButton: "نقداً",
            barcodeButton: "باركود",
            cardButton: "بطاقة ائتمان",
            barcodeApiButton: "باركود (API)",
            selectATemplateLabel: "اختر قالبًا",
            preparingYourPhotoLabel: "جارٍ تجهيز صورتك",
            toReceiveTheDigitalPhotoLabel: "لتلقي الصورة الرقمية",
            uploadImageQRCodeLabel: "تحميل صورة عن طريق مسح رمز الاستجابة السريعة من هاتفك المحمول",
            biometricPhotoRuleTips: "قواعد الصورة البيومترية",
            inactivityMessageBox: "سيتم إنهاء جلستك بسبب عدم النشاط. هل ترغب في الاستمرار؟"
            ) {}
    }
}
