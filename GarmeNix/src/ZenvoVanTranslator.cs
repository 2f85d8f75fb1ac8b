using System;

namespace GarmeNix
{
    /// <summary>
    /// The app's texts in the chosen language; translate hands them to the caller.
    /// </summary>
    public class ZenvoVanTranslator
    {
        static readonly ZenvoVanTranslator instance = new ZenvoVanTranslator();

        public static ZenvoVanTranslator getInstance() => instance;

        public Texts Current { get; set; } = new Texts();

        public void translate(Action<Texts> use) => use(Current);

        public class Texts
        {
            public string C_MSG_562 { get; set; } = "The fixed orders could not be loaded.";
        }
    }
}
