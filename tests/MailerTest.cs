/*
 * Tests Mailer in three ways. One test starts a real SMTP server on loopback, sends a message
 * through Mailer and checks the subject, recipient and body in the server's printed output.
 * Another checks that a background send that fails raises its exception from EndSend. The last
 * checks that an invalid sender address is rejected and the old value is kept.
 */
using System;
using System.Diagnostics;
using System.Threading;
using BRADERA.Mail;
using Xunit;

namespace BRADERA.Tests
{
    public class MailerTest
    {
        // Mono's System.Web.Mail always sends to port 25: Python's smtpd DebuggingServer takes it
        // there and prints each message it gets.
        [Fact]
        public void SendReachesTheSmtpServer()
        {
            // The -u flag stops Python from buffering its output, so each message appears on the
            // redirected stdout.
            var psi = new ProcessStartInfo("python3", "-u -m smtpd -n -c DebuggingServer 127.0.0.1:25")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (var smtpd = Process.Start(psi))
            {
                string output;
                try
                {
                    // Gives the smtpd process time to bind port 25 before the send; sending too
                    // early would find nothing listening.
                    Thread.Sleep(1500);
                    var mailer = new Mailer
                    {
                        SenderName = "tester",
                        SenderAddress = "tester@example.org",
                        MailTo = "friend@example.org",
                        BodyEncoding = "us-ascii",
                        SmtpServer = "127.0.0.1",
                    };
                    mailer.Send("hello from the test", "test subject");
                    // Gives the server time to receive the message and print it before the process
                    // is killed.
                    Thread.Sleep(1000);
                }
                finally
                {
                    smtpd.Kill();
                    // The output is read after Kill, so ReadToEnd returns when the ended process's
                    // stdout closes instead of waiting on a live server.
                    output = smtpd.StandardOutput.ReadToEnd();
                }
                Assert.Contains("Subject: test subject", output);
                Assert.Contains("To: <friend@example.org>", output);
                Assert.Contains("hello from the test", output);
            }
        }

        // A send begun in the background that fails (an unknown body encoding) throws from EndSend.
        [Fact]
        public void EndSendThrowsWhenTheMailIsNotSent()
        {
            var mailer = new Mailer { MailTo = "friend@example.org", BodyEncoding = "no-such-encoding", SmtpServer = "127.0.0.1" };
            IAsyncResult sending = mailer.BeginSend("body", "subject");
            Assert.Throws<ArgumentException>(() => mailer.EndSend(sending));
        }

        [Fact]
        public void SenderAddressWithoutAtIsRefused()
        {
            var mailer = new Mailer();
            Assert.Throws<ArgumentException>(() => mailer.SenderAddress = "nobody");
            // The refused assignment leaves the property at its default value.
            Assert.Equal("undefined@undefined.com", mailer.SenderAddress);
        }
    }
}
