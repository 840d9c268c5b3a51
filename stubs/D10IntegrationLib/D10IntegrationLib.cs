// Stand-in for the card terminal's library (D10IntegrationLib). It is a payment service with no
// terminal here: every operation answers unpaid, unless a test's own call sets AnswerPaid.
using System;

namespace D10IntegrationLib
{
    public class PaymentRequest
    {
        public string IslemTipi { get; set; }
        public string SatisTipi { get; set; }
        public string IstekReferansNumarasi { get; set; }
        public string Tutar { get; set; }
    }

    public class PaymentResult
    {
        public int ResultCode { get; set; }
        public string ResultDesc { get; set; }
    }

    public class PaymentResponse
    {
        public PaymentResult Result { get; set; }
    }

    public static class D10IntegrationApi
    {
        /// <summary>Only a test sets this; the kiosk never does.</summary>
        public static bool AnswerPaid;

        public static PaymentResponse D10Operation(PaymentRequest request)
        {
            return new PaymentResponse
            {
                Result = AnswerPaid
                    ? new PaymentResult { ResultCode = 0, ResultDesc = "Paid " + request.Tutar }
                    : new PaymentResult { ResultCode = 1, ResultDesc = "No card terminal: payment not made." }
            };
        }
    }
}

namespace D10IntegrationLib.Utils
{
    public static class Utilities
    {
        private static readonly Random random = new Random();

        /// <summary>A random request reference number.</summary>
        public static string GetRandom()
        {
            lock (random) return random.Next(100000000, 999999999).ToString();
        }
    }
}
