namespace GarmeNix.Responses
{
    public partial class Departement
    {
        /// <summary>
        /// The department's id and selection, as the mail screen reads them.
        /// </summary>
        public long Id => iDField;

        public bool Selected => isSelectedField;
    }
}
