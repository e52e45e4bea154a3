/*
 * Turns this object each frame to face the current task's end point, keeping the heading but
 * fixing its X rotation at -35 degrees.
 */
using UnityEngine;

namespace CarEngine {
    public class Arrow : MonoBehaviour {
        Transform transform;
        TaskController _task_contrroller;
        /// <summary>
        /// Looks up the TaskController from the Controllers registry on first use and keeps it once
        /// found.
        /// </summary>
        TaskController task_contrroller { get { if (_task_contrroller == null)
                    _task_contrroller = Controllers.GetController<TaskController>();
                return _task_contrroller; } }

        void Start() {
            transform = GetComponent<Transform>();
        }

        void Update() {
            // Unity's bool conversion treats missing or destroyed objects as false, so nothing
            // happens without a controller or an end point.
            if(task_contrroller && task_contrroller.current_task.EndPoint) {
                Vector3 dif = _task_contrroller.current_task.EndPoint.position - transform.position;
                Quaternion dif_quat = Quaternion.LookRotation(dif, Vector3.up);
                transform.rotation = dif_quat;
                // LookRotation sets both pitch and yaw, and the tilt is then overwritten while yaw
                // is kept.
                Vector3 ang = transform.eulerAngles;
                ang.x = -35;
                transform.eulerAngles = ang;
            }
        }
    }
}
