/*
 * Holds one column's settings (name, width, visibility and display order) for XML serialization,
 * with HeaderName left out of the XML. Each setter raises PropertyChanged only when the value
 * actually changes, so assigning the same value again notifies nobody.
 */
using System;
using System.ComponentModel;

namespace valvivex.clickbox.components
{
    [Serializable]
    public class ColumnInfoObj : INotifyPropertyChanged
    {
        private string _name;
        [System.Xml.Serialization.XmlAttribute]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Name"));
                }
            }
        }
        private string _headerName;
        /// <summary>
        /// Not serialized, so it is empty after loading until something sets it again.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string HeaderName
        {
            get { return _headerName; }
            set
            {
                if (_headerName != value)
                {
                    _headerName = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("HeaderName"));
                }
            }
        }
        private int _width = -1;
        /// <summary>
        /// The width starts at -1. With DefaultValue(-1), XmlSerializer writes no Width attribute
        /// while the value is still -1.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.DefaultValue(-1)]
        public int Width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Width"));
                }
            }
        }
        private bool _visible = true;
        /// <summary>
        /// Without a DefaultValue, the attribute is written for both true and false.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Visible"));
                }
            }
        }
        private int _displayIndex = -1;
        /// <summary>
        /// Starts at -1 and is left out of the XML at -1, the same as Width.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        [System.ComponentModel.DefaultValue(-1)]
        public int DisplayIndex
        {
            get { return _displayIndex; }
            set
            {
                if (_displayIndex != value)
                {
                    _displayIndex = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("DisplayIndex"));
                }
            }
        }
        public ColumnInfoObj()
        {
            _visible = true;
            _width = -1;
            _displayIndex = -1;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Virtual so that a derived class can hook every change; the event is raised only when it
        /// has subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
    }
}
