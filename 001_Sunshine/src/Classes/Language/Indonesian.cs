/*
 * Provides the Indonesian text set through one constructor that passes fixed strings to Language,
 * whose constructor assigns them to its properties in parameter order.
 */
namespace Sunshine.Classes.Language
{
    /// <summary>
    /// Has no members beyond the inherited properties, and all of its behavior lives in the base
    /// constructor.
    /// </summary>
    public class Indonesian : Language
    {
        /// <summary>
        /// Unlike the German, Hungarian, Italian, Portugues and Spanish classes, this one
        /// translates the five product titles (arguments 39 to 43, stored in Menu1 to Menu5).
        /// Arguments are positional, so keeping all 62 in order is what places each text in its
        /// property. A missing or extra string fails to compile, but a swapped pair does not.
        /// </summary>
        public Indonesian() : base("Pindai kode batang Anda", "Popcorn saat ini tidak tersedia, silakan coba lagi nanti.", "Kode batang tidak valid, silakan coba lagi.", "Panjang kode batang terlalu pendek, silakan coba lagi.",
            "Memeriksa kode batang, mohon tunggu.", "Foto biometrik saat ini tidak tersedia, silakan coba lagi nanti.", "Foto Lucu saat ini tidak tersedia, silakan coba lagi nanti.", "Cetak Foto saat ini tidak tersedia, silakan coba lagi nanti.", "Fotoroll saat ini tidak tersedia, silakan coba lagi nanti.",
            "Harap ikuti template contoh.", "Cetak", "Ambil foto", "Menyiapkan foto Anda", "Coba lagi", "Sentuh untuk membuka kunci", "Lihat ke kamera", "Tidak ada pengembalian yang akan diberikan"
            , "Tidak ada kembalian yang akan diberikan", "Total", "Dibayar", "Sisa", "Harap lakukan pembayaran individual yang sesuai dengan jumlah yang harus dibayarkan", "Hanya uang kertas yang diterima", "Pilih negara untuk melanjutkan"
            , "Lanjutkan transaksi Anda dari perangkat POS.", "Lanjutkan", "Pilih jenis dokumen", "Masukkan kode batang", "Tidak dapat terhubung ke server gateway", "Masukkan informasi"
            , "Foto digital Anda telah dikirim", "Foto Anda tidak dapat dicetak karena alasan berikut", "Ambil lagi", "Masukkan alamat email untuk menerima foto digital", "Email tidak dapat dikirim, silakan coba lagi", "Alamat email tidak dalam format yang benar"
            , "Terjadi kesalahan, silakan hubungi help@kiosk-support.example", "Alamat email tidak boleh kosong, silakan coba lagi", "FOTO LUCU", "FOTO PASPOR, VISA  FOTO ID"
            , "CETAK FOTO", "POPCORN", "FOTOROLL", "Jumlah", "Pilih jumlah cetakan",  "Saya tidak tertarik", "Terima", "Penawaran khusus untuk Anda", "Foto Digital", "Kirim Email",
        "Gratis",    "Pilih metode pembayaran", "TUNAI", "KODE BATANG", "KARTU KREDIT", "KODE BATANG (API)", "Pilih sebuah template", "Menyiapkan foto Anda",
         "Untuk menerima foto digital", "Unggah foto dengan memindai kode QR dari ponsel Anda", "Aturan foto biometrik", "Sesi Anda akan berakhir karena tidak aktif. Apakah Anda ingin melanjutkan?")
        {

        }
    }
}
