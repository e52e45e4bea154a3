/*
 * Editor helper, run from the component's context menu, that rebuilds the TaskController's task
 * list from the child transforms of Points. It measures the distance of every pair of points and
 * sorts those distances in ascending order. The closest pairs, up to CountTask of them, become
 * missions with a random direction and an optional random time limit. A second menu command
 * re-sorts the existing tasks by start-to-end distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CarEngine.Auxiliary {
    public class GenerateTasks : MonoBehaviour {
        [SerializeField] int CountTask;
        [SerializeField] Transform Points;
        [SerializeField] int MaxTimeToPointInMinutes = 5;
        [SerializeField] int MinTimeToPointInMinutes = 3;

        TaskController _taskController;
        /// <summary>
        /// The cache is cleared on each access, so every read looks the controller up again. It
        /// tries the registry first, then a TaskController on this same GameObject.
        /// </summary>
        TaskController taskController {
            get {
                _taskController = null;
                if (_taskController == null)
                    _taskController = Controllers.GetController<TaskController>();
                if (_taskController == null)
                    _taskController = GetComponent<TaskController>();
                return _taskController;
            }
        }

        [ContextMenu("Cenerate")]
        void Generate() {
            taskController.tasks = new List<Task>();
            List<Transform> pointsTransforms = Points.Cast<Transform>().ToList();

            // Distance is the key, so two pairs at exactly the same distance collapse into one
            // entry. A pair and its reverse give the same distance, so each unordered pair is
            // stored once.
            Dictionary<float, Transform[]> distance_beetween_points = new Dictionary<float, Transform[]>();
            InitDistances(pointsTransforms, ref distance_beetween_points);

            float[] keys = distance_beetween_points.Keys.ToArray();
            Array.Sort(keys);

            // Stops at the smaller of CountTask and the number of distinct distances. For example,
            // four points give at most 6 pairs, so a CountTask of 10 yields 6 tasks.
            for (int i = 0; i < keys.Length && i < CountTask; i++) {
                Task task = new Task();
                task.description = $"Mission {i + 1}";
                List<Transform> pair = distance_beetween_points[keys[i]].ToList();
                task.StartPoint = Tools.RandomIn(pair);
                // Removing the chosen start leaves one transform, so EndPoint becomes the other
                // end of the pair.
                pair.Remove(task.StartPoint);
                task.EndPoint = Tools.RandomIn(pair);

                task.time = GetRandomTimeForTask();

                taskController.tasks.Add(task);
            }
        }

        static void InitDistances(List<Transform> points, ref Dictionary<float, Transform[]> distanceBeetweenPoints) {
            foreach (var point in points) {
                foreach (var subpoint in points) {
                    float dist = Vector3.Distance(point.position, subpoint.position);
                    // The dist > 0 check drops each point paired with itself, and also any two
                    // points at the same position.
                    if (!distanceBeetweenPoints.ContainsKey(dist) && dist > 0) {
                        distanceBeetweenPoints.Add(dist, new Transform[] { point, subpoint });
                    }
                }
            }
        }

        float GetRandomTimeForTask() {
            // Half the time there is a limit. Range with ints excludes the upper bound, hence the
            // +1: with 3 and 5 it picks 3, 4 or 5 minutes, which gives 180, 240 or 300 seconds.
            if (UnityEngine.Random.value >= 0.5f)
                return UnityEngine.Random.Range(MinTimeToPointInMinutes, MaxTimeToPointInMinutes + 1) * 60;
            return 0;
        }

        [ContextMenu("OrderByDistance")]
        void OrderByDistance() {
            taskController.tasks = taskController.tasks.OrderBy(
                task => Vector3.Distance(task.StartPoint.position, task.EndPoint.position)
            ).ToList();
        }
    }
}
