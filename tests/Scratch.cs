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
        UnityEngine.Purchasing.UnityPurchasing.SetPaidForTest(true);
        Do("click RequastINAP", "wait 0.1");
        o.WriteLine(Output.ToString());
    }
}
