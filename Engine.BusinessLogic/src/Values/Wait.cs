/*
 * Parses a result file holding seconds and a waiting text separated by a tab, and reduces the
 * seconds by the time since the file was created.
 */
using System;

namespace Engine.BusinessLogic.Values
{
    public class Wait
    {
        public double Seconds { get; }

        public string WaitingText { get; }

        public Wait(ResultFile resultFile)
        {
            if (resultFile == null)
                throw new ArgumentNullException(nameof(resultFile));

            if (string.IsNullOrWhiteSpace(resultFile.Content))
                throw new ArgumentNullException(nameof(resultFile));

            var segments = resultFile.Content.Split('\t');
            // Exactly one tab is allowed; a second tab anywhere in the text changes the segment
            // count and fails here.
            if (segments.Length != 2)
                throw new ArgumentException(Resources.TextResources.Values.ShouldBeTabSeparatedSecondsWaitingText(nameof(resultFile)));


            double seconds;
            if (!double.TryParse(segments[0], out seconds))
                throw new ArgumentException(Resources.TextResources.Values.CannotParseSeconds(nameof(resultFile)));

            if (string.IsNullOrWhiteSpace(segments[1]))
                throw new ArgumentException(Resources.TextResources.Values.WaitingTextIsEmpty());

            var timeSinceCreation = (DateTime.UtcNow - resultFile.CreationDate).TotalSeconds;
            // Elapsed seconds are truncated and one more is subtracted. For example, 30 with 12.7
            // seconds elapsed gives 30 - 12 - 1 = 17. The result is not clamped and may be
            // negative.
            Seconds = seconds - (int)timeSinceCreation - 1;
            WaitingText = segments[1];
        }
    }
}
