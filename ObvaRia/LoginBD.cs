/*
 * Plain settings holder for a client name and its database connection values.
 */
namespace ObvaRia
{
    public class LoginBD
    {
        public string Cli_Nombre { get; set; }
        public string Cli_Ip { get; set; }
        public string Cli_BaseDato { get; set; }
        public string Cli_UserBD { get; set; }
        public string Cli_PasswordBD { get; set; }
    }
}
