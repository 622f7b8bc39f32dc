using System;

namespace Tortaza.SmartOffice.Client.SmartReportPro
{
    /// <summary>
    /// This data class holds the comboboxitem of int type
    /// </summary>
    class ComboBoxItem
    {
        private int _id = 0;
        private string _text = string.Empty;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ComboBoxItem()
        {
        }

        /// <summary>
        /// paramitrized constructor
        /// </summary>
        /// <param name="id">int id</param>
        /// <param name="text">text</param>
        public ComboBoxItem(int id, string text)
        {
            _id = id;
            _text = text;
        }

        /// <summary>
        /// Overridden toString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _text;
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
         
        /// <summary>
        /// Int value
        /// </summary>
        public int Value
        {
            get { return _id; }
            set { _id = value; }
        }
    }

    /// <summary>
    /// Same as ComboBoxItem, but with a string Value for ids that are not ints.
    /// </summary>
    class ComboBoxItem2
    {
        private string _id = string.Empty;
        private string _text = string.Empty;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ComboBoxItem2()
        {
        }

        /// <summary>
        /// paramitrized constructor
        /// </summary>
        /// <param name="id">string id</param>
        /// <param name="text">text</param>
        public ComboBoxItem2(string id, string text)
        {
            _id = id;
            _text = text;
        }

        /// <summary>
        /// Overridden toString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return _text;
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// String value
        /// </summary>
        public string Value
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
