using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void SellScrap()
    {
        var button = new GameObject("ScrapButton");
        button.AddComponent(typeof(ScrapButtonScript));
        button.AddComponent(typeof(BoxCollider));
        button.AddComponent(typeof(AudioSource));
        DataRepo.scrap = 2;
        var money = DataRepo.money;
        Engine.Frame(new[] { KeyCode.Mouse0 }, 0, button);
        Assert.Equal((money + 30, 1), (DataRepo.money, DataRepo.scrap));
        DataRepo.scrap = 0;
        Engine.Frame(new KeyCode[0], 0, button);
        Engine.Frame(new[] { KeyCode.Mouse0 }, 0, button);
        Assert.Equal((money + 30, 0), (DataRepo.money, DataRepo.scrap));
    }
}
