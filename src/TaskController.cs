/*
 * Tracks the current mission number, picks its task from the list and moves the Finish trigger to
 * the task's end point. When the player reaches it, the controller pays the reward, raises the
 * unlocked level and fires OnMissionComplete, which Subscribe wires to showing the win panel.
 * OnSetTask lets other code, such as the countdown, react to each new task.
 */
using RCC;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CarEngine
{
    public class TaskController : Controller
    {
        public Task current_task;
        public List<Task> tasks;
        Finish finish;

        DataController data => DataController.instance;

        public Transform StartTaskPoint => current_task.StartPoint;

        public Action<Task> OnSetTask = (Task task) => Debug.LogFormat("OnSetTask:\n {0}",task);

        /// <summary>
        /// Mission numbers start at 1; SetTask turns them into a list index.
        /// </summary>
        public int CurrentMision = 1;

        Action OnMissionComplete = () => { };

        public override void Initialize()
        {
            // Starts from the level chosen in the menu.
            CurrentMision = data.CurrentSelectedLevel;
        }
        public void SetNextMission()
        {
            CurrentMision++;
            SetTask();
        }
        void SetFinish()
        {
            if(finish == null)
            {
                // Searches inactive children too, since the trigger disables itself after being
                // reached.
                finish =  GetComponentInChildren<Finish>(true);

            }
            finish.transform.position = current_task.EndPoint.position;
            finish.gameObject.SetActive(true);
            // Removing before adding keeps exactly one subscription across repeated SetTask calls.
            finish.OnFinishReached -= MissionComplete;
            finish.OnFinishReached += MissionComplete;
        }

        public void SetTask()
        {
            var id =  CurrentMision-1;
            // Missions past the end of the list wrap around, e.g. mission 7 with 5 tasks uses
            // tasks[1].
            id %= tasks.Count;
            current_task = tasks[id];
            SetFinish();
            OnSetTask.Invoke(current_task);
        }

        public override void Subscribe()
        {
            OnMissionComplete += GameUIController.GetPanel<WinPanel>().Show;
        }

        public override void UnSubscribe()
        {
            OnMissionComplete -= GameUIController.GetPanel<WinPanel>().Show;
        }

        void MissionComplete()
        {
            // Reward is added before LastLevel and before the win panel shows, so the panel sees
            // updated coins. Replaying an earlier level opens nothing new.
            data.Coins += current_task.reward;
            data.LastLevel = Math.Max(data.LastLevel, CurrentMision + 1);
            OnMissionComplete.Invoke();
        }
    }

    [Serializable]
    public class Task
    {
        public string LocalID;
        [Multiline]
        public string description;
        public float time;
        public Transform StartPoint;
        public Transform EndPoint;
        public int reward = 100;


        /// <summary>
        /// The copy shares the same StartPoint and EndPoint transforms.
        /// </summary>
        public Task Copy()
        {
            return new Task
            {
                description = description,
                time = time,
                reward = reward,
                StartPoint = StartPoint,
                EndPoint = EndPoint
            };
        }

        public override string ToString()
        {
            var result = string.Empty;
            result += string.Format("description: \"{0}\"\n",description);
            result += string.Format("time: \"{0}\"\n",time);
            result += string.Format("reward: \"{0}\"\n",reward);
            // Unity's bool conversion prints null for missing or destroyed transforms.
            result += string.Format("StartPoint: \"{0}\"\n",StartPoint ?StartPoint.name : "null");
            result += string.Format("EndPoint: \"{0}\"",EndPoint ? EndPoint.name : "null");

            return result;
        }
    }
}
