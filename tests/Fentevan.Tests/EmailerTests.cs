/*
 * Sends four messages through Emailer to a local test SMTP server and checks that each carries
 * exactly one Bcc to a monitor address tagged for its EmailCode, with the To address untouched.
 * Two go through the configured client and two through an SmtpClient passed in.
 */
using System.Configuration;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using Fentevan.Email;
using netDumbster.smtp;
using Xunit;

namespace Fentevan.Tests
{
	public class EmailerTests
	{
		[Fact]
		public void SendCopiesTheMonitorOfEachCode()
		{
			// The server listens on the port from the smtp settings, so mail sent by the
			// configured client reaches it.
			var port = ((SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp")).Network.Port;
			using (var server = SimpleSmtpServer.Start(port))
			{
				Emailer.Send(new MailMessage("shop@example.test", "ann@example.test", "Info", "hello"), EmailCode.Info);
				Emailer.Send(new MailMessage("shop@example.test", "ann@example.test", "Sale", "sold"), EmailCode.Sale);
				using (var smtp = new SmtpClient("127.0.0.1", port))
				{
					Emailer.Send(smtp, new MailMessage("shop@example.test", "ann@example.test", "Error", "failed"), EmailCode.Error);
					Emailer.Send(smtp, new MailMessage("shop@example.test", "ann@example.test", "Error404", "missing"), EmailCode.Error404);
				}

				// Keyed by subject; Single fails the test if a message has no Bcc or more than
				// one.
				var bcc = server.ReceivedEmail.ToDictionary(m => m.Subject, m => m.BccAddresses.Single().Address);
				Assert.Equal("emailer+info@mailmonitor.example", bcc["Info"]);
				Assert.Equal("emailer+sale@mailmonitor.example", bcc["Sale"]);
				Assert.Equal("emailer+error@mailmonitor.example", bcc["Error"]);
				// Error404's tag is 404, not the code's name.
				Assert.Equal("emailer+404@mailmonitor.example", bcc["Error404"]);
				Assert.All(server.ReceivedEmail, m => Assert.Equal("ann@example.test", m.ToAddresses.Single().Address));
			}
		}
	}
}
