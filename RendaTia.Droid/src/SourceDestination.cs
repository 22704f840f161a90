/*
 * Holds one source id and the destination id it currently sits on.
 */
namespace RendaTia.Droid
{
    public class SourceDestination
    {
        public SourceDestination()
        {
        }
        public string Source { get; set; }
        public string Destination { get; set; }

    }
}
