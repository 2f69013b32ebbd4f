/*
 * Parses a script error text whose last non-empty line is a screenshot path and whose earlier
 * lines form the message. Lines are split on Environment.NewLine with empty lines dropped. For
 * example, "Login failed", "Timeout", "shot.png" give Message "Login failed: Timeout" and path
 * "shot.png". Content of a single line leaves Message empty and throws ArgumentException.
 */
using System;
using System.Linq;

namespace Engine.BusinessLogic.Values
{
    public class AppExecutionError
    {
        public AppExecutionError(string contents)
        {
            if (string.IsNullOrWhiteSpace(contents))
                throw new ArgumentNullException(nameof(contents));

            var lines = contents.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // Only the joined result is trimmed, so spaces inside each line stay; a
            // whitespace-only line survives RemoveEmptyEntries and can end up as the path.
            Message = string.Join(": ", lines.Take(lines.Length - 1)).Trim();
            ScreenShotPath = lines.Last().Trim();

            if (string.IsNullOrWhiteSpace(Message))
                throw new ArgumentException(Resources.TextResources.Values.ContentMessageIsEmpty(), nameof(contents));

            if (string.IsNullOrWhiteSpace(ScreenShotPath))
                throw new ArgumentException(Resources.TextResources.Values.ContentScreenShotIsEmpty(), nameof(contents));
        }

        public string Message { get; }

        public string ScreenShotPath { get; }
    }
}
