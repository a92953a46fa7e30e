/*
 * Read-only pair of a display text and a double, set once in the constructor and exposed through
 * properties named key and value.
 */
namespace MeldaLix.userInterface
{
    class ComboItemDouble
    {
        string _key;
        double _value;

        public ComboItemDouble(string key, double value)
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

        public double value
        {
            get
            {
                return _value;
            }
        }

    }
}
