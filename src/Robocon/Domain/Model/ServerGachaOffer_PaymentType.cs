namespace BridaFen.Robocon.Domain.Model
{
    /// <summary>
    /// Values of ServerGachaOffer.PaymentType beside hard currency (1): an item balance, or an
    /// event's own currency.
    /// </summary>
    public static class ServerGachaOffer_PaymentType
    {
        public const int Item = 2;
        public const int Event = 3;
    }
}
