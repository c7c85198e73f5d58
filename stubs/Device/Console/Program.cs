// Stand-in for the Android device, worked from a console: prints the screen whenever it changes and
// what the device shows beside it, and reads a person's commands from standard input.
using System;
using System.Linq;
using System.Threading;

namespace StandIn.Device
{
    public static class Program
    {
        const string Help = "commands: tap N|TEXT · type N TEXT · pick N INDEX · back · answer TEXT|INDEX · photo PATH · account … · push title|content|image-url · token [TOKEN] · screen · quit";

        static readonly object console = new object();
        static readonly object refreshing = new object();
        static string shown;

        public static int Main(string[] args)
        {
            using (var session = DeviceSession.Start())
            {
                session.OutputAdded += line => Write("» " + line);
                Write(Help);
                using (new Timer(_ => Refresh(session, false), null, 300, 300))
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line == "quit") break;
                        try
                        {
                            if (!Run(session, line)) Write(Help);
                        }
                        catch (Exception e)
                        {
                            Write("! " + e.Message);
                        }
                    }
                }
            }
            return 0;
        }

        static bool Run(DeviceSession session, string line)
        {
            var parts = line.Split(' ', 2);
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            var words = rest.Split(' ', 2);
            switch (parts[0])
            {
                case "tap": session.Tap(rest); break;
                case "type": session.Type(words[0], words.Length > 1 ? words[1] : ""); break;
                case "pick": session.Pick(words[0], int.Parse(words[1])); break;
                case "back": session.Back(); break;
                case "answer": session.Answer(rest); break;
                case "photo": session.Photo(rest == "" ? null : rest); break;
                case "account": session.Account(rest == "" ? null : rest); break;
                case "push":
                    var message = rest.Split('|');
                    if (!session.Push(message[0], message.ElementAtOrDefault(1), message.ElementAtOrDefault(2)).GetAwaiter().GetResult())
                        Write("! the app has no messaging service");
                    break;
                case "token":
                    if (!session.NewPushToken(rest == "" ? null : rest).GetAwaiter().GetResult())
                        Write("! the app has no messaging service");
                    break;
                case "":
                case "screen": Refresh(session, true); break;
                default: return false;
            }
            return true;
        }

        static void Refresh(DeviceSession session, bool always)
        {
            if (!Monitor.TryEnter(refreshing, always ? 15000 : 0)) return;
            try
            {
                var screen = session.Screen();
                if (!always && screen == shown) return;
                shown = screen;
                Write(screen);
            }
            catch (Exception e)
            {
                Write("! " + e.Message);
            }
            finally
            {
                Monitor.Exit(refreshing);
            }
            if (session.Finished) Environment.Exit(0);
        }

        static void Write(string text)
        {
            lock (console) Console.WriteLine(text);
        }
    }
}
