namespace Tortaza.SmartOffice.Client.SmartPost
{
    /// <summary>
    /// An entry of a combo box: the text shown and the value behind it.
    /// </summary>
    public class ComboboxItem
    {
        public string Text { get; set; }

        public object Value { get; set; }

        public ComboboxItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
