namespace A {
    using System.IO;

    internal static class DDG
    {
        public static readonly string I;

        static DDG()
        {
            I = LRC.Z;
            if (!Directory.Exists(I))
            {
                Directory.CreateDirectory(I);
            }
        }
    }
}
