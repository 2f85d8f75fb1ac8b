// Stands in for the phone: starts the app, then reads the user's commands from standard input, one a line.
using System;
using Handset;

var phone = Phone.Start(() => new GarmeNix.App(), Console.Out);
string line;
while (!phone.Quit && (line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected)
        Console.WriteLine("> " + line);
    phone.Run(line);
}
