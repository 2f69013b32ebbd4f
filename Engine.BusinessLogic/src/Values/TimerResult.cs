/*
 * Parses one timer line of the form "start<TAB>name<TAB>milliseconds", for example
 * "<date>\tLogin\t1500" giving Name "login" and ElapsedMilliseconds 1500. The checks run in order:
 * exactly three segments, a parsable date, a parsable long, a non-blank name, then a non-negative
 * duration.
 */
using System;

namespace Engine.BusinessLogic.Values
{
    public class TimerResult
    {
        public TimerResult(string resultString)
        {
            var segments = resultString.Split('\t');
            if (segments.Length != 3)
                throw new ArgumentException(Resources.TextResources.Values.ShouldBeTabSeparatedDateNameValue(nameof(resultString)));

            // Lower-casing makes names that differ only in case equal; ToLower uses the current
            // culture.
            var name = segments[1].ToLower();

            DateTime startTime;
            // TryParse reads the date with the current culture's formats.
            if (!DateTime.TryParse(segments[0], out startTime))
                throw new ArgumentException(Resources.TextResources.Values.CannotParseDate(nameof(resultString)));

            long elapsedTime;
            if (!long.TryParse(segments[2], out elapsedTime))
                throw new ArgumentException(Resources.TextResources.Values.CannotParseDuration(nameof(resultString)));

            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException(nameof(name));
            if (elapsedTime < 0)
                throw new ArgumentOutOfRangeException("elapsedMilliseconds");

            Name = name;
            // ToUniversalTime treats a date with no zone information as local time before
            // converting it.
            StartTime = startTime.ToUniversalTime();
            ElapsedMilliseconds = elapsedTime;
        }

        public string Name { get; }

        public long ElapsedMilliseconds { get; }

        public DateTime StartTime { get; }
    }
}
