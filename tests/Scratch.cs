using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class Scratch : GameTest
{
    readonly ITestOutputHelper o;
    public Scratch(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Try()
    {
        StartGame();
        Do("click Play", "click Tutorial_Complate");
        PinBalls();
        for (int i = 0; i < 3; i++) { Grow(0, 1.5f, 4.3f); Do("show"); }
        o.WriteLine(Output.ToString());
    }
}
