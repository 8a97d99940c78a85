namespace A
{
    /// <summary>
    /// The other half of the wipe service: Z wipes the kinds of data of the finer list that the
    /// wipe knows by the same name (the apps, photos, storage, Find My iPhone, backup encryption),
    /// as I does; AB runs one shell command on the phone and says whether it succeeded.
    /// </summary>
    public partial class BCJ
    {
        private static readonly ZALRELIN.Device.WipeSomeCategory[] someCategories =
        {
            ZALRELIN.Device.WipeSomeCategory.BackupEncry, ZALRELIN.Device.WipeSomeCategory.App,
            ZALRELIN.Device.WipeSomeCategory.Photo, ZALRELIN.Device.WipeSomeCategory.WipeData,
            ZALRELIN.Device.WipeSomeCategory.OpenFindMyiPhone
        };

        private static readonly ZALRELIN.Device.WipeCategory[] wipeCategories =
        {
            ZALRELIN.Device.WipeCategory.BackupEncry, ZALRELIN.Device.WipeCategory.App,
            ZALRELIN.Device.WipeCategory.Photo, ZALRELIN.Device.WipeCategory.WipeData,
            ZALRELIN.Device.WipeCategory.OpenFindMyiPhone
        };

        public A.MMK Z(ZALRELIN.Device.WipeLevel level, ZALRELIN.Device.WipeSomeCategory categories, A.BKK callback, A.ONC stepChanged, object state)
        {
            ZALRELIN.Device.WipeCategory wipe = ZALRELIN.Device.WipeCategory.None;
            for (int i = 0; i < someCategories.Length; i++)
            {
                if ((categories & someCategories[i]) != 0)
                {
                    wipe |= wipeCategories[i];
                }
            }
            return this.I(level, wipe, callback, stepChanged, state);
        }

        public bool AB(string command)
        {
            string output;
            return A.ShellCommand.Run(new A.RLK(), command, this.device.NC.GU, out output);
        }
    }
}
