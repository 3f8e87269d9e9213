/*
 * Lists free consultation slots of a fixed number of minutes as "hh:mm-hh:mm" strings. Bookings
 * are sorted by start, and each gap before the next booking, plus the tail before the end of work,
 * is cut into back-to-back slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Library
{
    public class Calculations
    {
        public string[] AvailablePeriods(TimeSpan[] startTimes, int[] durations, TimeSpan beginWorkingTime, TimeSpan endWorkingTime, int consultationTime)
        {
            List<(TimeSpan, TimeSpan)> bookedPeriods = new List<(TimeSpan, TimeSpan)>();
            for (int i = 0; i < startTimes.Length; i++)
            {
                bookedPeriods.Add((startTimes[i], startTimes[i].Add(TimeSpan.FromMinutes(durations[i]))));
            }

            bookedPeriods = bookedPeriods.OrderBy(p => p.Item1).ToList();

            List<string> result = new List<string>();
            TimeSpan lastEnd = beginWorkingTime;

            foreach (var period in bookedPeriods)
            {
                if (period.Item1 > lastEnd)
                {
                    AddAvailablePeriods(lastEnd, period.Item1, consultationTime, result);
                }
                // Keeping the latest end so far merges overlapping bookings, so a short booking
                // inside a longer one opens no gap.
                lastEnd = period.Item2 > lastEnd ? period.Item2 : lastEnd;
            }

            if (lastEnd < endWorkingTime)
            {
                AddAvailablePeriods(lastEnd, endWorkingTime, consultationTime, result);
            }

            return result.ToArray();
        }

        private void AddAvailablePeriods(TimeSpan start, TimeSpan end, int duration, List<string> result)
        {
            // A zero or negative length would never move current forward, so no slots are made.
            if (duration <= 0)
            {
                return;
            }

            TimeSpan current = start;
            // A slot that would not fit is dropped: the gap 09:00-09:30 with length 20 gives only
            // 09:00-09:20.
            while (current.Add(TimeSpan.FromMinutes(duration)) <= end)
            {
                TimeSpan periodEnd = current.Add(TimeSpan.FromMinutes(duration));
                result.Add($"{current:hh\\:mm}-{periodEnd:hh\\:mm}");
                current = periodEnd;
            }
        }
    }
}
