/*
 * Builds the Portuguese kiosk texts by passing fixed strings to the Language base constructor,
 * which assigns them to its properties. The class has no other members.
 */
namespace Sunshine.Classes.Language
{
    /// <summary>
    /// Instances hold nothing beyond the inherited properties that are filled during construction.
    /// </summary>
    public class Portugues : Language
    {
        /// <summary>
        /// Strings bind by position to the base parameters, so this sequence is the contract. The
        /// 52nd string becomes PaymentInfo, and the next four become Payment1 to Payment4: the
        /// cash, barcode, card and API barcode buttons. Product titles stay in English capitals,
        /// while the quantity and template prompts are translated. The preparing-photo phrase is
        /// passed at positions 13 and 58.
        /// </summary>
        public Portugues() : base("Escaneie o seu código de barras", "O Popcorn não está disponível no momento, por favor, tente novamente mais tarde.", "Código de barras inválido, por favor, tente novamente.", "Comprimento do código de barras curto, por favor, tente novamente.",
            "Verificando o código de barras, por favor, aguarde.", "A foto biométrica não está disponível no momento, por favor, tente novamente mais tarde.", "A Foto Engraçada não está disponível no momento, por favor, tente novamente mais tarde.", "A Impressão de Fotos não está disponível no momento, por favor, tente novamente mais tarde.", "O Fotoroll não está disponível no momento, por favor, tente novamente mais tarde."
            , "Por favor, siga o modelo de exemplo.", "Imprimir", "Tirar foto", "Preparando sua foto", "Tentar novamente", "Toque para desbloquear", "Olhe para a câmera", "Não serão feitos reembolsos"
            , "Não haverá troco", "Total", "Pago", "Restante", "Por favor, faça pagamentos individuais no valor indicado", "Apenas notas em dinheiro são aceitas", "Selecione um país para continuar"
            , "Continue sua transação no dispositivo POS.", "Continuar", "Selecione o tipo de documento", "Digite o código de barras", "Não foi possível conectar ao servidor do gateway", "Digite as informações"
            , "Sua foto digital foi enviada", "Sua foto não pode ser impressa devido aos seguintes motivos", "Tirar novamente", "Digite um endereço de e-mail para receber uma foto digital", "Não foi possível enviar o e-mail, por favor, tente novamente", "O endereço de e-mail não está no formato correto"
            , "Ocorreu um erro, entre em contato com help@kiosk-support.example", "O endereço de e-mail não pode estar vazio, por favor, tente novamente",
             "FUNNY PHOTO", "PASSPORT, VISA  ID PHOTO", "PHOTO PRINT", "POPCORN", "PHOTOROLL", "Quantidade", "Selecione a quantidade de impressões", "Não estou interessado/a", "Aceitar", "Oferta especial para você",
        "Foto Digital", "Enviar e-mail", "Grátis", "Selecione o método de pagamento", "EM DINHEIRO", "CÓDIGO DE BARRAS", "CARTÃO DE CRÉDITO",
        "CÓDIGO DE BARRAS (API)", "Selecione um modelo", "Preparando sua foto", "Para receber uma foto digital",
        "Carregue uma foto escaneando o código QR do seu telefone celular", "Regras da foto biométrica", "Sua sessão será encerrada devido à inatividade. Deseja continuar?")
        {

        }
    }
}
