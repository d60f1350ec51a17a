using System;

namespace FeedBack
{
    static class Program
    {
        /// <summary>One feedback window at a time: a second start brings the first one to the front.</summary>
        [STAThread]
        static void Main()
        {
            new MutexSingleInstanceApplicationWrapper().Run();
        }
    }
}
