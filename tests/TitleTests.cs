using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void TitleShowsStoredCoins()
    {
        PlayerPrefs.SetInt("My Golds", 1234);
        Boot();

        Assert.Equal("Title", Application.loadedLevelName);
        foreach (Text text in Object.FindObjectOfType<TitleManager>().textCoins)
            Assert.Equal("1234", text.text);
        Assert.Contains("CoinText \"1234\"", Run("show"));
    }
}
