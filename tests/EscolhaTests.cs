using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EscolhaTests
{
    public EscolhaTests() { Engine.Reset(); }

    [Fact]
    public void StartShowsTheSavedCashAndComprarBuysMoto2()
    {
        PlayerPrefs.SetInt("cash", 250);
        var e = new GameObject("escolha");
        e.AddComponent<AudioSource>();
        var shop = e.AddComponent<escolha>();
        shop.cash = new GameObject("cash").AddComponent<Text>();
        shop.botaoBuy = new GameObject("botaoBuy");
        shop.botaoPlay = new GameObject("botaoPlay");
        shop.botaoPlay.SetActive(false);
        Engine.Frame();
        Assert.Equal("$ 250", shop.cash.text);
        shop.comprar();
        Assert.Equal(50, PlayerPrefs.GetInt("cash"));
        Assert.False(shop.botaoBuy.activeSelf);
        Assert.True(shop.botaoPlay.activeSelf);
    }
}
