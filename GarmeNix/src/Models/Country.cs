/*
 * A country that is shown as "Name (Code)", e.g. "France (FR)".
 */
namespace GarmeNix.Models
{
    public class Country
    {
        public string Name { get; set; }

        public string Code { get; set; }

        public override string ToString() => Name + " (" + Code + ")";
    }
}
