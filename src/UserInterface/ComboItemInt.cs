/*
 * Read-only pair of a display text and an int; SearchWindow fills its filter combo boxes with
 * these and binds to key and value.
 */
namespace MeldaLix.userInterface
{
    class ComboItemInt
    {
        string _key;
        int _value;

        public ComboItemInt(string key, int value)
        {
            _key = key;
            _value = value;
        }

        public string key
        {
            get
            {
                return _key;
            }
        }

        public int value
        {
            get
            {
                return _value;
            }
        }

    }
}
