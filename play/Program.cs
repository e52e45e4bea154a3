using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CarEngine;
using CarEngine.UI;
using RCC;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The start: plays Unity's part. Loads scene 0 and runs frames, then reads commands from standard input
    /// (click NAME, wait SECONDS, drive X Y Z, menu ITEM, quit) and prints the screen as text after each.
    /// The optional argument is the PlayerPrefs file.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            if (args.Length > 0)
                PlayerPrefs.path = args[0];
            Content.Build();
            Engine.Boot();
            Engine.Frame();
            Print();
            Wait(1);
            Print();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                var words = line.Trim().Split(' ', 2);
                var argument = words.Length > 1 ? words[1].Trim() : "";
                if (Run(words[0], argument) is string error)
                {
                    Console.WriteLine(error);
                    continue;
                }
                Engine.Frame();
                Print();
            }
            Engine.Quit();
        }

        /// <summary>Carries out one command; a wrong one gives back its error line.</summary>
        static string Run(string command, string argument)
        {
            switch (command)
            {
                case "click":
                    var button = Engine.Objects().Select(g => g.GetComponent<Button>())
                        .FirstOrDefault(b => b && b.enabled && b.interactable && (b.name == argument || PathOf(b.transform).EndsWith("/" + argument)));
                    if (!button)
                        return $"no button {argument} to click";
                    Catch(button.onClick.Invoke);
                    return null;
                case "wait":
                    if (!float.TryParse(argument, out var seconds) || seconds < 0)
                        return "wait takes seconds";
                    Wait(seconds);
                    return null;
                case "drive":
                    var xyz = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => float.TryParse(w, out var f) ? f : float.NaN).ToArray();
                    var camera = UnityEngine.Object.FindObjectOfType<RCC_Camera>();
                    if (xyz.Length != 3 || xyz.Any(float.IsNaN))
                        return "drive takes X Y Z";
                    if (!camera || !camera._playerCar)
                        return "no car to drive";
                    camera._playerCar.position = new Vector3(xyz[0], xyz[1], xyz[2]);
                    return null;
                case "menu":
                    var items = Engine.Objects().SelectMany(g => g.GetComponents<MonoBehaviour>())
                        .SelectMany(b => b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                            .Where(m => m.GetCustomAttribute<UnityEngine.ContextMenu>()?.menuItem == argument).Select(m => (b, m))).ToList();
                    if (items.Count == 0)
                        return $"no context menu item {argument}";
                    var before = Engine.Objects().ToList();
                    foreach (var (behaviour, method) in items)
                        Catch(() => method.Invoke(behaviour, null));
                    foreach (var made in Engine.Objects().Except(before))
                        Console.WriteLine($"made {made.name} at {made.transform.position}");
                    return null;
                default:
                    return $"unknown command: {command} (click NAME, wait SECONDS, drive X Y Z, menu ITEM, quit)";
            }
        }

        static void Catch(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e.InnerException ?? e); }
        }

        static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Engine.frameStep); i++)
                Engine.Frame();
        }

        static string PathOf(Transform transform) => transform.parent == null ? transform.name : PathOf(transform.parent) + "/" + transform.name;

        /// <summary>The scene, then each visible widget grouped by its panel, then what the world shows.</summary>
        static void Print()
        {
            Console.WriteLine($"== {SceneManager.GetActiveScene().name}");
            var objects = Engine.Objects().ToList();
            var buttons = objects.Select(g => g.GetComponent<Button>()).Where(b => b && b.enabled).ToList();
            string section = null;
            foreach (var g in objects)
            {
                string line = null;
                var text = g.GetComponent<Text>();
                var slider = g.GetComponent<Slider>();
                if (buttons.Contains(g.GetComponent<Button>()))
                {
                    var label = g.GetComponentsInChildren<Text>().FirstOrDefault(t => t.enabled);
                    var name = buttons.Count(b => b.name == g.name) > 1 ? g.transform.parent.name + "/" + g.name : g.name;
                    line = $"[{name}]" + (label ? $" \"{label.text}\"" : "") + (g.GetComponent<Button>().interactable ? "" : " (disabled)");
                }
                else if (text && text.enabled && !(g.transform.parent && g.transform.parent.GetComponent<Button>()))
                    line = $"\"{text.text}\"";
                else if (slider)
                    line = $"{g.name} {slider.value:0.##} ({slider.minValue:0.##}..{slider.maxValue:0.##})";
                if (line == null)
                    continue;
                var path = PathOf(g.transform).Split('/');
                var head = path[0] == "Canvas" && path.Length > 1 ? path[1] : path[0];
                if (head != section)
                    Console.WriteLine((section = head) + ":");
                Console.WriteLine("  " + line);
            }
            var menu = UnityEngine.Object.FindObjectOfType<MainMenuController>();
            if (menu)
                Console.WriteLine($"car shown: {menu.CurrentCar.data.name}; camera blend start {menu.BlendStartToRoatateCamera:0.00}, upgrade {menu.BlendSelectCarToUpdate:0.00}");
            var camera = UnityEngine.Object.FindObjectOfType<RCC_Camera>();
            if (!camera)
                return;
            var car = camera._playerCar ? camera._playerCar.GetComponent<RCC_CarControllerV3>() : null;
            if (car)
                Console.WriteLine($"car {car.name} at {car.transform.position}: engine {(car.engineRunning ? "on" : "off")}, max speed {car.maxspeed:0.##}, torque {car.engineTorque:0.##}, brake {car.brakeTorque:0.##}, steer helper {car.steerHelperAngularVelStrength:0.##}");
            var finish = UnityEngine.Object.FindObjectOfType<Finish>();
            Console.WriteLine(finish ? $"finish at {finish.transform.position}" : "finish hidden");
            var arrow = UnityEngine.Object.FindObjectOfType<Arrow>();
            if (arrow)
                Console.WriteLine($"arrow heading {arrow.transform.eulerAngles.y:0.#}, pitch {arrow.transform.eulerAngles.x:0.#}");
            Console.WriteLine($"camera {camera.cameraMode} on {(camera._playerCar ? camera._playerCar.name : "nothing")}, mobile layout {UnityEngine.Object.FindObjectOfType<RCC_MobileButtons>().controllerIndex}, time scale {Time.timeScale}");
            var billboard = UnityEngine.Object.FindObjectOfType<TextureAnimator>();
            if (billboard)
                Console.WriteLine($"billboard shows {billboard.material.mainTexture?.name}");
            var tasks = UnityEngine.Object.FindObjectOfType<TaskController>();
            for (int i = 0; i < tasks.tasks.Count; i++)
            {
                var task = tasks.tasks[i];
                Console.WriteLine($"{(task == tasks.current_task ? "*" : " ")}mission {i + 1}: {task.LocalID ?? task.description} from {task.StartPoint.name} to {task.EndPoint.name}, time {task.time}, reward {task.reward}");
            }
        }
    }
}
