/*
 * Holds a department entry as an id, a name and two flags, each set-only property storing its
 * value in a private field.
 */
namespace GarmeNix.Responses
{
    public partial class Departement
    {
        private long iDField;

        private string nameField;

        private bool isBranchField;

        private bool isSelectedField;

        public long ID
        {
            set
            {
                this.iDField = value;
            }
        }


        public string Name
        {
            set
            {
                this.nameField = value;
            }
        }


        public bool IsBranch
        {
            set
            {
                this.isBranchField = value;
            }
        }


        /// <summary>
        /// No change event is raised, so a UI bound to IsSelected is not told when it flips.
        /// </summary>
        public bool IsSelected
        {
            set
            {
                this.isSelectedField = value;
            }
        }
    }
}
