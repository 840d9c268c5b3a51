namespace Sunshine.Classes
{
    /// <summary>
    /// The products, numbered as the menu tiles' SelectedMenu.
    /// </summary>
    public enum SELECTED
    {
        Funny = 1,
        Biometric = 2,
        Phone = 3,
        Popcorn = 4,
        Fotoroll = 5
    }
}
