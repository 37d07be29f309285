/*
 * Bindable countdown to EndDate. Start runs a Xamarin.Forms device timer that recomputes
 * RemainTime on every tick, raises Ticked while time is left, then raises Completed once and
 * stops. Both properties raise PropertyChanged only when their value actually changes, so bound
 * views refresh once per real change.
 */
using System;
using Xamarin.Forms;

namespace DorvoRix.Models.Common
{
    public class Countdown : BindableObject
    {
        public event Action Completed;  // Countdown is over!
        public event Action Ticked;

        DateTime endDate;
        public DateTime EndDate
        {
            get { return endDate; }
            set
            {
                // Skipping equal values avoids a PropertyChanged event, and a redundant UI
                // refresh, when the same end date is assigned again.
                if (DateTime.Equals(endDate, value))
                    return;

                endDate = value;
                OnPropertyChanged();  
            }
        }

        TimeSpan remainTime;
        public TimeSpan RemainTime
        {
            get { return remainTime; }
            // Private setter: only the timer callback in Start changes RemainTime.
            private set
            {
                if (TimeSpan.Equals(remainTime, value))
                    return;

                remainTime = value;
                OnPropertyChanged();  
            }
        }

        /// <summary>
        /// The first tick comes after one interval, not immediately, and each call starts an
        /// independent timer, so calling Start twice doubles the events. The callback returns true
        /// to keep the timer running and false to stop it. Example with seconds = 1 and EndDate 3.5
        /// s ahead: after 1 s 2.5 s remain, so Ticked fires; after 2 s 1.5 s remain, so Ticked
        /// fires; after 3 s 0.5 s remain, so Completed fires and the timer stops.
        /// </summary>
        public void Start(int seconds = 1)
        {
            Device.StartTimer(TimeSpan.FromSeconds(seconds), () =>
            {
                RemainTime = EndDate - DateTime.Now;

                // Strictly greater than 1, so Completed fires as soon as one second or less
                // remains, not at zero. An EndDate already in the past gives a negative RemainTime
                // and completes on the first tick.
                if(RemainTime.TotalSeconds > 1)
                {
                    if (Ticked != null)
                        Ticked();

                    return true;
                }
                else
                {
                    if (Completed != null)
                        Completed();
                }

                return false;
            });
        }
    }
}
