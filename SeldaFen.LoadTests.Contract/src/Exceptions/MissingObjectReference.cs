/*
 * Names one object that could not be found, with its kind in Name and its identifier as text.
 */
namespace SeldaFen.LoadTests.Contract.Exceptions
{
    public class MissingObjectReference
    {
        public MissingObjectReference(string name, string identifier)
        {
            Name = name;
            Identifier = identifier;
        }

        public string Name { get; set; }
        public string Identifier { get; set; }
    }
}
