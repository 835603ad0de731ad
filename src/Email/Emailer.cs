/*
 * Sends mail over SMTP. When the SendToEmailer app setting is "true" in any letter case, it also
 * adds a blind copy to a monitoring mailbox chosen by the email code.
 */
using System;
using System.Configuration;
using System.Net.Mail;

namespace Fentevan.Email
{
	public class Emailer
	{
		private static readonly bool SendToEmailer = string.Equals(ConfigurationManager.AppSettings["SendToEmailer"], "true", StringComparison.InvariantCultureIgnoreCase);

		public static void Send(MailMessage message, EmailCode code)
		{
			// The parameterless SmtpClient takes its settings from configuration and is disposed
			// after the send.
			using (var smtp = new SmtpClient())
			{
				Send(smtp, message, code);
			}
		}

		public static void Send(SmtpClient smtp, MailMessage message, EmailCode code)
		{
			if (SendToEmailer)
			{
				switch (code)
				{
					case EmailCode.Info:
						// The Bcc is added to the caller's own message object.
						message.Bcc.Add("emailer+info@mailmonitor.example");
						break;
					case EmailCode.Sale:
						message.Bcc.Add("emailer+sale@mailmonitor.example");
						break;
					case EmailCode.Error:
						message.Bcc.Add("emailer+error@mailmonitor.example");
						break;
					case EmailCode.Error404:
						message.Bcc.Add("emailer+404@mailmonitor.example");
						break;
				}
			}
			smtp.Send(message);
		}
	}
}
