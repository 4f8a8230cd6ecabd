using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays through the start program, one frame per line of input, and keeps what it printed.
/// </summary>
internal sealed class Player
{
    private readonly StringWriter output = new StringWriter();
    private int read;

    public Player(string input)
    {
        Engine.output = output;
        Program.Run(new StringReader(input));
    }

    /// <summary>
    /// The lines printed since the last call.
    /// </summary>
    public List<string> Seen()
    {
        string all = output.ToString();
        List<string> lines = all.Substring(read).Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries).ToList();
        read = all.Length;
        return lines;
    }

    /// <summary>
    /// Presses the buttons in the frames-th frame from now, after empty ones.
    /// </summary>
    public List<string> Press(string buttons, int frames = 1)
    {
        for (int frame = 1; frame < frames; frame++)
        {
            Engine.Frame();
        }
        Engine.Frame(buttons.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        return Seen();
    }

    /// <summary>
    /// Runs empty frames until a line ends with seen; returns the lines printed till then.
    /// </summary>
    public List<string> WaitFor(string seen)
    {
        List<string> lines = new List<string>();
        for (int frame = 0; frame < 200 && !lines.Any(l => l.EndsWith(seen)); frame++)
        {
            lines.AddRange(Press(""));
        }
        Assert.Contains(lines, l => l.EndsWith(seen));
        return lines;
    }
}
