// The start: does the Unity host's part. It loads the scene "Main", prints what the screen shows,
// then runs one typed command a line from standard input until input ends (see Shell).
using System;

public static class Program {
    public static void Main() {
        Shell shell = new Shell();
        Console.Write(shell.Screen());
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.Write(shell.Run(line));
        }
    }
}
