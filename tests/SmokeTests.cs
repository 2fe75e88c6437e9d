using Xunit;

public class SmokeTests
{
	[Fact]
	public void EchoesInput()
	{
		var g = new GameRun();
		Assert.Contains("> show", g.Play("show"));
	}
}
