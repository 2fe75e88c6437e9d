/*
 * Splits an elapsed interval into sectors for the hunger, joy and health stats and sums a weighted
 * progress value across them. CreateStatTimeline fills each sector's Speed with the stat value
 * that holds over that span. GetProgressChange walks the three timelines together: it consumes
 * whichever first sector ends earliest and slides the other two to start there. Each step
 * therefore covers a span where all three values are constant. The timelines passed in are
 * consumed down to one sector each.
 */
using System.Collections.Generic;
using System;

namespace Velnotia
{
    public class Timeline
    {
        public Timeline() { }

        /// <summary>
        /// Sectors are keyed by start time, so SortedList.Add throws on a duplicate start. Moving a
        /// sector's StartTime later does not change its key.
        /// </summary>
        SortedList<long, TimelineSector> _line = new SortedList<long, TimelineSector>();

        public SortedList<long, TimelineSector> Line
        {
            get { return _line; }
        }

        public void AddSector(long start, long end, float speed)
        {
            // Zero-length spans are dropped. A timeline can therefore end up empty, for example
            // when lastTime equals currentTime.
            if (start == end) return;
            _line.Add(start, new TimelineSector(start, end, speed));
        }

        public void MoveToNext(TimelineSector s)
        {
            First.StartTime = s.EndTime;
        }

        public TimelineSector GetByIndex(int index)
        {
            // Lookup is by position in key order. An empty line throws
            // ArgumentOutOfRangeException.
            long key = _line.Keys[index];
            return _line[key];
        }

        public TimelineSector First
        {
            get { return GetByIndex(0); }
        }
    }

    public class TimelineSector
    {
        public TimelineSector(long start, long end, float speed)
        {
            StartTime = start;
            EndTime = end;
            Speed = speed;
        }

        public void Align(TimelineSector s)
        {
            StartTime = s.EndTime;
        }

        public long StartTime { get; set; }
        public long EndTime { get; private set; }
        public float Speed { get; private set; }
    }

    public class TimelineUtils
    {
        public const int DAY_IN_MILLISECONS = 1000 * 60 * 60 * 24;

        public static float Abs(float val)
        {
            return Math.Abs(val);
        }

        public static Timeline CreateStatTimeline(long currentTime, long lastTime, long statTime, float lastVal, float newVal, float statSpeedPerSec)
        {
            // The stat timestamps are milliseconds, so the per-second rate becomes a
            // per-millisecond rate.
            float speed = statSpeedPerSec / 1000;
            Timeline timeline = new Timeline();

            if (lastVal == 0)
            {
                timeline.AddSector(lastTime, currentTime, 0);
                return timeline;
            }

            if (statTime > currentTime)
            {
                timeline.AddSector(lastTime, currentTime, lastVal);
            }
            else if (statTime < lastTime)
            {
                float middleVal = (lastVal + newVal) / 2;
                if (newVal > 0)
                {
                    timeline.AddSector(lastTime, currentTime, middleVal);
                }
                else
                {
                    // When the stat falls to zero, the averaged sector lasts only as long as the
                    // drop takes at this rate, and a zero sector fills the rest. With lastVal 0.8,
                    // newVal 0 and statSpeedPerSec 0.1, speed is 0.0001 and timeToZero is 8000.
                    // That gives [lastTime, lastTime+8000] at 0.4, then 0.
                    float valueDrop = Abs(lastVal - newVal);
                    long timeToZero = (long)(valueDrop / speed);
                    timeline.AddSector(lastTime, lastTime + timeToZero, middleVal);
                    timeline.AddSector(lastTime + timeToZero, currentTime, 0);
                }
            }
            else
            {
                // When statTime falls inside the interval, lastVal holds up to it and the
                // averaging logic starts from there. If statTime equals lastTime, this sector is
                // skipped.
                timeline.AddSector(lastTime, statTime, lastVal);
                float middleVal = (lastVal + newVal) / 2;

                if (newVal > 0)
                {
                    timeline.AddSector(statTime, currentTime, middleVal);
                }
                else
                {
                    float valueDrop = Abs(lastVal - newVal);
                    long timeToZero = (long)(valueDrop / speed);
                    timeline.AddSector(statTime, statTime + timeToZero, middleVal);
                    timeline.AddSector(statTime + timeToZero, currentTime, 0);
                }
            }

            return timeline;
        }

        public static float GeneralProgressSpeed(float hungerSpeed, float joySpeed, float healthSpeed)
        {
            // The weights sum to 1. For example, inputs of 1, 0 and 1 give 0.75.
            return hungerSpeed * 0.3f + joySpeed * 0.25f + healthSpeed * 0.45f;
        }

        public static float GetProgressChange(Timeline hunger, Timeline joy, Timeline health, float generalProgressSpeedMilis)
        {
            float progressChange = 0;
            Dictionary<TimerType, Timeline> dic = new Dictionary<TimerType, Timeline>();
            dic.Add(TimerType.TIMER_HUNGER, hunger);
            dic.Add(TimerType.TIMER_JOY, joy);
            dic.Add(TimerType.TIMER_HEALTH, health);

            while (true)
            {
                // Once each timeline holds one sector, hunger's remaining span closes the sum at
                // the combined value.
                if (hunger.Line.Count == 1 && joy.Line.Count == 1 && health.Line.Count == 1)
                {
                    float speed = GeneralProgressSpeed(hunger.First.Speed, joy.First.Speed, health.First.Speed);
                    long time = hunger.First.EndTime - hunger.First.StartTime;
                    progressChange += (time) * generalProgressSpeedMilis * speed;
                    break;
                }

                float stretchSpeed;
                // Take hunger [0,10], joy [0,5],[5,10] and health [0,10]. Joy is nearest, so
                // hunger and health move to start at 5 and 5 ms are added. Joy's first sector is
                // then removed, and the final step adds the last 5 ms.
                KeyValuePair<TimerType, Timeline> nearest = GetNearest(dic, out stretchSpeed);

                foreach (KeyValuePair<TimerType, Timeline> pair in dic)
                {
                    if (pair.Key != nearest.Key)
                    {
                        pair.Value.MoveToNext(nearest.Value.First);
                    }
                }

                long stretchTime = nearest.Value.First.EndTime - nearest.Value.First.StartTime;
                progressChange += generalProgressSpeedMilis * stretchTime * stretchSpeed;
                // Removing the consumed sector is what advances the loop. A timeline emptied here
                // makes the next First call throw.
                nearest.Value.Line.RemoveAt(0);
            }

            return progressChange;
        }

        static KeyValuePair<TimerType, Timeline> GetNearest(Dictionary<TimerType, Timeline> dic, out float speed)
        {
            KeyValuePair<TimerType, Timeline> hungerPair = new KeyValuePair<TimerType, Timeline>(TimerType.TIMER_HUNGER, dic[TimerType.TIMER_HUNGER]);
            long hungerEnd = hungerPair.Value.First.EndTime;

            KeyValuePair<TimerType, Timeline> joyPair = new KeyValuePair<TimerType, Timeline>(TimerType.TIMER_JOY, dic[TimerType.TIMER_JOY]);
            long joyEnd = joyPair.Value.First.EndTime;

            KeyValuePair<TimerType, Timeline> healthPair = new KeyValuePair<TimerType, Timeline>(TimerType.TIMER_HEALTH, dic[TimerType.TIMER_HEALTH]);
            long healthEnd = healthPair.Value.First.EndTime;

            speed = GeneralProgressSpeed(hungerPair.Value.First.Speed, joyPair.Value.First.Speed, healthPair.Value.First.Speed);

            // Ties go to hunger first, then joy, then health.
            if (hungerEnd <= joyEnd && hungerEnd <= healthEnd) return hungerPair;
            if (joyEnd <= hungerEnd && joyEnd <= healthEnd) return joyPair;
            return healthPair;
        }

        public static long CurrentTimeMilis()
        {
            // Ticks are 100 ns units of the local clock since year 1, so this division gives
            // milliseconds since then.
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

    }
}
