using System;

namespace IC_Configurator
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
        }
    }
}
