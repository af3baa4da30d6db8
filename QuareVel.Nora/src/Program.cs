using System;

namespace QuareVel.Nora
{
    /// <summary>
    /// Starts NoRa; the command line options (-r, -u, -h) are read by <see cref="App"/>.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            using (var app = new App())
            {
                return app.Run();
            }
        }
    }
}
