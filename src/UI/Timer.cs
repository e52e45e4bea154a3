using System;
using Debug = UnityEngine.Debug;
using UnityEngine;
using Anura.UCL;
using UnityEngine.UI;

namespace CarEngine.UI
{
    /// <summary>
    /// Countdown for timed missions; a task time of 0 means no timer.
    /// </summary>
    public class Timer : Panel
    {
        [SerializeField] Text timeText;

        TaskController taskcontroller;
        GameController gameController;

        float TimeToSpend;

        bool inited = false;
        private void Update()
        {
            if (!inited)
            {
                return;
            }

            if (TimeToSpend > 0)
            {
                var time = TimeSpan.FromSeconds(TimeToSpend);
                // Seconds are zero-padded, so 65 s shows as "1:05".
                timeText.text = string.Format("{0}:{1:00}", time.Minutes, time.Seconds);
            }

            TimeToSpend -= Time.deltaTime;
            // Shows the lose panel once: Hide only hides the first child, so clearing inited is what
            // stops further countdown Updates from reopening the panel every frame.
            if (TimeToSpend <= 0)
            {
                GameUIController.GetPanel<LosePanel>().Show();
                inited = false;
                Hide();
            }
        }

        public override void Initalize()
        {
            gameController = Controllers.GetController<GameController>();
            taskcontroller = Controllers.GetController<TaskController>();
            // The timer restarts on every task set; an untimed task disables it.
            taskcontroller.OnSetTask += (task) => {

                if(task.time != 0)
                {
                    TimeToSpend = task.time;
                    inited = true;
                    Show();
                }
                else
                {
                    inited = false;
                    Hide();
                }
            };
        }
    }
}
