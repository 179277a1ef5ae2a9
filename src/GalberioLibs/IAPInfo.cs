namespace GalberioLibs
{
    /// <summary>
    /// A store product's details; price in micros, priceLocale the formatted price.
    /// </summary>
    public class IAPInfo
    {
        public string title;
        public string productIdentifier;
        public string description;
        public long price;
        public string priceLocale;
    }
}
