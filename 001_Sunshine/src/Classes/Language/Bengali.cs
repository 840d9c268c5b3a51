/*
 * Provides the Bengali wording for the kiosk's prompts, payment labels, email errors and button
 * captions by passing each string to the Language base constructor under its parameter name. The
 * class holds no state or behavior beyond that call, so any code that uses this language object
 * sees exactly these texts. Product titles such as FUNNY PHOTO, PHOTO PRINT, POPCORN and PHOTOROLL
 * are left in English uppercase, while the rest of the texts are in Bengali.
 */
namespace Sunshine.Classes.Language {
    /// <summary>
    /// A Language subtype whose only member is its constructor; it overrides nothing, so any
    /// behavior comes from the base class.
    /// </summary>
    public class Bengali : Language {
        /// <summary>
        /// Named arguments let each text be found by its key when editing. A misspelled name or a
        /// missing required one is a compile error, which keeps this class in step with the base
        /// parameter list. Some strings, such as the ones naming the POS device or the QR code,
        /// keep those Latin abbreviations inline within the Bengali text. Changing any wording
        /// needs a rebuild, since these are compile-time literals.
        /// </summary>
        public Bengali() : base(
            scanYourBarcode: "আপনার বারকোড স্ক্যান করুন",
            popcornIsUnavailableTemporarily: "পপকর্ন বর্তমানে অনুপলব্ধ, দয়া করে পরে আবার চেষ্টা করুন।",
            invalidBarcode: "অবৈধ বারকোড, দয়া করে আবার চেষ্টা করুন।",
            shortBarcode: "বারকোডের দৈর্ঘ্য অপর্যাপ্ত, দয়া করে আবার চেষ্টা করুন।",
            checkingBarcode: "বারকোড পরীক্ষা করা হচ্ছে, অনুগ্রহ করে অপেক্ষা করুন।",
            biometricPhotoIsUnavailableTemporarily: "বায়োমেট্রিক ফটো বর্তমানে অনুপলব্ধ, দয়া করে পরে আবার চেষ্টা করুন।",
            funnyPhotoIsUnavailableTemporarily: "মজার ফটো বর্তমানে অনুপলব্ধ, দয়া করে পরে আবার চেষ্টা করুন।",
            photoPrintIsUnavailableTemporarily: "ফটো প্রিন্ট বর্তমানে অনুপলব্ধ, দয়া করে পরে আবার চেষ্টা করুন।",
            photorollIsUnavailableTemporarily: "ফটোরোল বর্তমানে অনুপলব্ধ, দয়া করে পরে আবার চেষ্টা করুন।",
            plotTemplateSample: "দয়া করে নমুনা টেমপ্লেট অনুসরণ করুন।",
            print: "প্রিন্ট করুন",
            takePhoto: "ফটো তুলুন",
            preparingYourPhoto: "আপনার ফটো প্রস্তুত করা হচ্ছে",
            tryAgain: "আবার চেষ্টা করুন",
            touchToUnlock: "আনলক করতে স্পর্শ করুন",
            lookAtTheCamera: "ক্যামেরায় তাকান",
            noRefundsWillBeGivenForLabel: "কোন ফেরত প্রদান করা হবে না",
            noExchangeWillBeProvidedForLabel: "কোন বদলে দেওয়া হবে না",
            totalLabel: "মোট",
            paidLabel: "পেইড",
            remainingLabel: "বাকি",
            pleaseMakePayments: "দয়া করে প্রতিটি অর্থ সমান পেমেন্ট করুন",
            noteOnlyAcceptsPaperMoney: "কেবলমাত্র নোট গ্রহণ করা হয়",
            selectCountryToContinue: "এগিয়ে যান একটি দেশ নির্বাচন করুন",
            continueWithYourTransactionFromThe: "POS ডিভাইস থেকে আপনার লেনদেন চালিয়ে যান।",
            continueButton: "চালিয়ে যান",
            selectDocumentType: "ডকুমেন্ট প্রকার নির্বাচন করুন",
            enterBarcode: "বারকোড লিখুন",
            unableToConnectToTheServerPleaseTryLater: "গেটওয়ে সার্ভারে সংযোগ করা যায়নি",
            sentInformation: "তথ্য লিখুন",
            digitalPhotoSentMessage: "আপনার ডিজিটাল ফটো পাঠানো হয়েছে",
            pictureCouldNotBePrintedMessage: "নিম্নলিখিত কারণে আপনার ফটো প্রিন্ট করা যাবে না",
            takeAgainButton: "আবার নিন",
            sendMailMessage: "একটি ইমেল ঠিকানা লিখুন ডিজিটাল ফটো পাওয়ার জন্য",
            errorEmailCouldNotBeSended: "ইমেল পাঠানো যায়নি, দয়া করে আবার চেষ্টা করুন",
            errorEmailCheckFormatMessage: "ইমেল ঠিকানা সঠিক ফরম্যাটে নয়",
            anErrorOccurredPleaseContactToMessage: "একটি ত্রুটি ঘটেছে, দয়া করে help@photokiosk.example সাথে যোগাযোগ করুন",
            emailAddressEmptyErrorMessage: "ইমেল ঠিকানা খালি হতে পারে না, দয়া করে আবার চেষ্টা করুন",
            funnyPhotoTitle: "FUNNY PHOTO",
            passportVisaAndIdPhotoTitle: "PASSPORT, VISA  ID PHOTO",
            photoPrintTitle: "PHOTO PRINT",
            popcornTitle: "POPCORN",
            photoRollTitle: "PHOTOROLL",
            quantityLabel: "পরিমাণ",
            selectPrinterQuantity: "প্রিন্ট পরিমাণ নির্বাচন করুন",
            notInterestedCancelButton: "আমি আগ্রহী নই",
            acceptButton: "গ্রহণ করুন",
            specialOfferForYou: "আপনার জন্য বিশেষ অফার",
            digitalPhotoColumn: "ডিজিটাল ফটো",
            sendViaEmailButton: "ইমেল পাঠান",
            freeButton: "বিনামূল্যে",
            selectPaymentMethod: "পেমেন্ট পদ্ধতি নির্বাচন করুন",
            cashButton: "নগদ",
            barcodeButton: "বারকোড",
            cardButton: "ক্রেডিট কার্ড",
            barcodeApiButton: "বারকোড (API)",
            selectATemplateLabel: "একটি টেমপ্লেট নির্বাচন করুন",
            preparingYourPhotoLabel: "আপনার ফটো প্রস্তুত হচ্ছে",
            toReceiveTheDigitalPhotoLabel: "ডিজিটাল ফটো পাওয়ার জন্য",
            uploadImageQRCodeLabel: "মোবাইল ফোন থেকে QR কোড স্ক্যান করে ফটো আপলোড করুন",
            biometricPhotoRuleTips: "বায়োমেট্রিক ফটো নিয়ম",
            inactivityMessageBox: "নিষ্ক্রিয়তার কারণে আপনার সেশন সমাপ্ত হবে। আপনি কি চালিয়ে যেতে চান?"
            ) {}
    }
}
