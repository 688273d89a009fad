/*
 * Wraps a single LoginBD value under a Login property.
 */
namespace ObvaRia
{
    public class contenedorLogin
    {
        public LoginBD Login { get; set; }
    }
}
