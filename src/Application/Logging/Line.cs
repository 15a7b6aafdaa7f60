namespace Assets.Scripts.Application.Logging
{
	/// <summary>
	/// A logged line: its severity and its text.
	/// </summary>
	public class Line
	{
		public Line(LogSeverity severity, string text)
		{
			Severity = severity;
			Text = text;
		}

		public LogSeverity Severity { get; private set; }
		public string Text { get; private set; }

		public override string ToString()
		{
			return "[" + Severity + "] " + Text;
		}
	}
}
