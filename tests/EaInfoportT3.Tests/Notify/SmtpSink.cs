/*
 * Starts aiosmtpd as a child process on a free loopback port, storing each mail in a maildir under
 * the temp folder, and waits until that port accepts connections. Mails reads the maildir's new
 * folder anew on each access; Dispose kills the process and deletes the maildir.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace EaInfoportT3.Tests.Notify;

/// <summary>
/// An SMTP server on 127.0.0.1 (python3-aiosmtpd) that stores each mail it takes in a maildir.
/// </summary>
public sealed class SmtpSink : IDisposable
{
    private readonly Process _process;

    public SmtpSink()
    {
        // Binding to port 0 lets the OS pick a free port, which is read and released for aiosmtpd
        // to bind.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var python = File.Exists("/usr/bin/python3") ? "/usr/bin/python3" : "python3";
        _process = Process.Start(new ProcessStartInfo(python,
            $"-m aiosmtpd -n -l 127.0.0.1:{Port} -c aiosmtpd.handlers.Mailbox {MailDir}") { UseShellExecute = false });
        // Tries to connect every 100 ms up to 100 times, about 10 seconds, and returns as soon as
        // the server accepts.
        for (var i = 0; i < 100; i++)
        {
            try { using var client = new TcpClient("127.0.0.1", Port); return; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new InvalidOperationException("The SMTP sink did not start.");
    }

    public int Port { get; }

    /// <summary>
    /// Set by its initializer before the constructor body runs, so the process arguments can
    /// already use it.
    /// </summary>
    public string MailDir { get; } = Path.Combine(Path.GetTempPath(), "smtp-sink-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// The raw text of every mail received so far.
    /// </summary>
    public IList<string> Mails => Directory.Exists(Path.Combine(MailDir, "new"))
        ? Directory.GetFiles(Path.Combine(MailDir, "new")).Select(File.ReadAllText).ToList()
        : new List<string>();

    public void Dispose()
    {
        _process.Kill();
        _process.WaitForExit();
        if (Directory.Exists(MailDir)) Directory.Delete(MailDir, true);
    }
}
