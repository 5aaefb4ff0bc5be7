namespace EmailSender
{
    /// <summary>
    /// A server of the secure SMTP list; it holds the same settings as SMTPServer.
    /// </summary>
    public class SSLSMTPServer : SMTPServer
    {
        public SSLSMTPServer()
        {
            Port = 587;
        }
    }
}
