using Xunit;

public class SmokeTests : TestHost
{
    [Fact]
    public void Launch()
    {
        LoadGame();
        Seconds(1);
        Assert.NotNull(Find("RootCanvas/Normal/MenuForm(Clone)"));
    }
}
