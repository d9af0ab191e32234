using Xunit;

public class HostTests
{
	// The interpreter's own rules: quoted args, a disabled button takes no click, a bad call prints an error line.
	[Fact]
	public void ShellCallsPrintsAndSkipsDisabledClick()
	{
		using var s = new HostSession(false);
		Assert.Equal("ok", s.Run("call \"Info UI Logic\" NL2DInfoUI.ShowInfo \"a b\""));
		s.Run("wait 1");
		Assert.Contains("Stat Label: active=True label=\"a b\"", s.Run("print \"Info UI\""));
		Assert.Equal("False", s.Run("call \"Info UI Panel/Back Tex\" UIButton.isEnabled false"));
		Assert.Equal("skipped: button disabled", s.Run("click \"Info UI Panel/Back Tex\""));
		Assert.StartsWith("Info UI: active=True", s.Run("print \"Info UI\""));
		Assert.StartsWith("error: ", s.Run("call \"Info UI\" NL2DInfoUI.NoSuchMember"));
	}
}
