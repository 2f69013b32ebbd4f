/*
 * Parses a script event text laid out as title line, screenshot line and then any number of
 * description lines. It splits on the first character of Environment.NewLine and trims every
 * piece. Leftover newline characters, such as the '\n' that follows a split on '\r', are trimmed
 * away. Fewer than three pieces throw, and a blank title or screenshot throws ArgumentException.
 */
using System;
using System.Linq;

namespace Engine.BusinessLogic.Values
{
    public class ScriptCreatedEvent
    {
        public ScriptCreatedEvent(string content)
        {
            if (string.IsNullOrWhiteSpace(content))
                throw new ArgumentNullException(nameof(content));

            var lines = content.Split(Environment.NewLine[0]);
            if (lines.Length < 3)
                throw new ArgumentException(Resources.TextResources.Values.ContentMustHaveThreeLines(), nameof(content));

            Title = lines[0].Trim();
            ScreenShotPath = lines[1].Trim();
            // Description lines are rejoined with Environment.NewLine and may be empty, since only
            // title and screenshot are checked.
            var descriptionLines = lines.Skip(2).Select(l => l.Trim()).ToArray();
            Description = string.Join(Environment.NewLine, descriptionLines);

            if (string.IsNullOrWhiteSpace(Title))
                throw new ArgumentException(Resources.TextResources.Values.EventTitleIsEmpty());

            if (string.IsNullOrWhiteSpace(ScreenShotPath))
                throw new ArgumentException(Resources.TextResources.Values.EventSchreenShotIsEmpty());
        }

        public string Title { get; }

        public string Description { get; }

        public string ScreenShotPath { get; }
    }
}
