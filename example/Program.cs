// The start: builds the scenes, then reads one command a line from standard input (see README).
using System;

public static class Program
{
    public static void Main ()
    {
        Host.Start ();
        string line;
        while ((line = Console.ReadLine ()) != null)
        {
            string output = Host.Run (line);
            if (output.Length > 0)
            {
                Console.WriteLine (output);
            }
        }
    }
}
