/*
 * Gives the Chinese text for every kiosk prompt, label and error message by naming each string in
 * a single call to the Language base constructor, with no other code. Product titles such as FUNNY
 * PHOTO and POPCORN stay in English uppercase, while buttons like cash and credit card are
 * translated.
 */
namespace Sunshine.Classes.Language {
    /// <summary>
    /// Adds no fields or overrides to Language, so an instance's texts are fixed once the
    /// constructor runs.
    /// </summary>
    public class Chinese : Language {
        /// <summary>
        /// Each argument is keyed by parameter name, so reordering lines is harmless, but renaming
        /// a base parameter breaks this file at compile time until the matching name here is
        /// changed. Full-width punctuation such as the Chinese comma and full stop is stored inside
        /// the literals themselves and is not added by any formatting code here. The two
        /// preparing-your-photo keys hold the same text but must be edited separately.
        /// </summary>
        public Chinese() : base(
            scanYourBarcode: "扫描您的条形码",
            popcornIsUnavailableTemporarily: "爆米花暂时不可用，请稍后重试。",
            invalidBarcode: "无效的条形码，请重试。",
            shortBarcode: "条形码长度过短，请重试。",
            checkingBarcode: "正在检查条形码，请稍候。",
            biometricPhotoIsUnavailableTemporarily: "生物特征照片当前不可用，请稍后重试。",
            funnyPhotoIsUnavailableTemporarily: "有趣照片当前不可用，请稍后重试。",
            photoPrintIsUnavailableTemporarily: "照片打印当前不可用，请稍后重试。",
            photorollIsUnavailableTemporarily: "相片卷当前不可用，请稍后重试。",
            plotTemplateSample: "请按照示例模板操作。",
            print: "打印",
            takePhoto: "拍照",
            preparingYourPhoto: "正在准备您的照片",
            tryAgain: "重试",
            touchToUnlock: "触摸解锁",
            lookAtTheCamera: "看向摄像头",
            noRefundsWillBeGivenForLabel: "不提供退款",
            noExchangeWillBeProvidedForLabel: "不提供找零",
            totalLabel: "总计",
            paidLabel: "已付",
            remainingLabel: "剩余",
            pleaseMakePayments: "请逐笔付款，金额与应付金额相等",
            noteOnlyAcceptsPaperMoney: "仅接受纸币支付",
            selectCountryToContinue: "请选择一个国家以继续",
            continueWithYourTransactionFromThe: "從 POS 設備繼續您的交易。",
            continueButton: "继续",
            selectDocumentType: "请选择文档类型",
            enterBarcode: "输入条形码",
            unableToConnectToTheServerPleaseTryLater: "无法连接到网关服务器",
            sentInformation: "输入信息",
            digitalPhotoSentMessage: "您的数字照片已发送",
            pictureCouldNotBePrintedMessage: "由于以下原因，无法打印您的照片",
            takeAgainButton: "重新拍摄",
            sendMailMessage: "输入电子邮件地址以接收数字照片",
            errorEmailCouldNotBeSended: "无法发送电子邮件，请重试",
            errorEmailCheckFormatMessage: "电子邮件地址格式不正确",
            anErrorOccurredPleaseContactToMessage: "出现错误，请联系 help@photokiosk.example",
            emailAddressEmptyErrorMessage: "电子邮件地址不能为空，请重试",
            funnyPhotoTitle: "FUNNY PHOTO",
            passportVisaAndIdPhotoTitle: "PASSPORT, VISA  ID PHOTO",
            photoPrintTitle: "PHOTO PRINT",
            popcornTitle: "POPCORN",
            photoRollTitle: "PHOTOROLL",
            quantityLabel: "数量",
            selectPrinterQuantity: "选择打印数量",
            notInterestedCancelButton: "我不感兴趣",
            acceptButton: "接受",
            specialOfferForYou: "为您提供的特别优惠",
            digitalPhotoColumn: "数字照片",
            sendViaEmailButton: "发送电子邮件",
            freeButton: "免费",
            selectPaymentMethod: "选择支付方式",
            cashButton: "现金",
            barcodeButton: "条形码",
            cardButton: "信用卡",
            barcodeApiButton: "条形码 (API)",
            selectATemplateLabel: "选择一个模板",
            preparingYourPhotoLabel: "正在准备您的照片",
            toReceiveTheDigitalPhotoLabel: "以接收数字照片",
            uploadImageQRCodeLabel: "通过扫描您手机上的 QR 码上传照片",
            biometricPhotoRuleTips: "生物特征照片规则",
            inactivityMessageBox: "由于长时间没有操作，您的会话将被终止。是否继续？"
            ) {}
    }
}
