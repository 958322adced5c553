/*
 * Holds the name, description and image that every palette entry has, and raises PropertyChanged
 * after each assignment to them so a bound view can refresh; subclasses add whatever payload they
 * carry.
 */
using System.ComponentModel;
using System.Drawing;
using DelftTools.Utils;
using DelftTools.Utils.Aop;
using DelftTools.Utils.Collections;

namespace DeltaShell.Plugins.Toolbox.Entities
{
    /// <summary>
    /// Base of every palette entry; it reports changes of Name, Description and Image.
    /// </summary>
    [Entity]
    public abstract class ToolboxItem : INotifyPropertyChanged
    {
        private string name;
        private string description;
        private Image image;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each setter stores the value before it notifies, even when the value is unchanged, so
        /// handlers always read the new value.
        /// </summary>
        public string Name { get { return name; } set { name = value; OnPropertyChanged(nameof(Name)); } }
        public string Description { get { return description; } set { description = value; OnPropertyChanged(nameof(Description)); } }
        public Image Image { get { return image; } set { image = value; OnPropertyChanged(nameof(Image)); } }

        protected ToolboxItem()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
