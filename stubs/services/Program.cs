// Stand-in for Windows CE's service host (services.exe): it only records each command, as one
// line in services.log in the working directory, and prints it.
using System;
using System.IO;

static class Program
{
    static int Main(string[] args)
    {
        string line = string.Join(" ", args);
        File.AppendAllText("services.log", line + Environment.NewLine);
        Console.WriteLine(line);
        return 0;
    }
}
