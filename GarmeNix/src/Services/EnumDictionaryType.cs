/*
 * Its one member's name, "menu", keys DictionaryServices' text store.
 */
namespace GarmeNix.Services
{
    public enum EnumDictionaryType
    {
        menu
    }
}
