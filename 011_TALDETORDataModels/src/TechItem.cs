/*
 * Holds a name and a selection flag; both setters raise PropertyChanged with the property's name
 * on every assignment, even when the value is unchanged.
 */
using System.ComponentModel;

namespace TALDETOR.DataModels
{
    public class TechItem : INotifyPropertyChanged
    {

        private string techName = "";
        public string TechName
        {
            get { return techName; }
            set { techName = value; OnPropertyChanged("TechName"); }
        }

        private bool isSelected = false;
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected, so subclasses can announce their own properties too.
        /// </summary>
        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

    }
}
