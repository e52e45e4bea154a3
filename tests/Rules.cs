/*
 * Calls the game classes directly rather than through a process. The static constructor builds the
 * content once, while xUnit creates a Rules instance per test, so each test gets a new temporary
 * PlayerPrefs file and saved levels never leak between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CarEngine;
using CarEngine.Data;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules the jobs rest on, in process on the start program's content and a prefs file of their own.</summary>
    public class Rules
    {
        static Rules() => Play.Content.Build();

        public Rules() => PlayerPrefs.path = Path.Combine(Path.GetTempPath(), $"prefs-{Guid.NewGuid()}.json");

        /// <summary>
        /// The car's name keys its saved upgrade levels, as the Saved test relies on.
        /// </summary>
        static Car NewCar(string name)
        {
            var car = ScriptableObject.CreateInstance<Car>();
            car.name = name;
            return car;
        }

        [Fact]
        public void A_stat_rises_a_tenth_of_the_car_step_a_level_from_the_bonused_minimum()
        {
            var maxSpeed = UpgradeData.instance["Max Speed"];
            // A stat is minimum × bonus + step × level / 10. With 150 and 33.33, level 4 at bonus
            // 1.1 gives 165 + 13.33, and level 10 at bonus 1 gives 183.33.
            Assert.Equal(165 + 33.33f * 4 / 10, maxSpeed[4, 1.1f], 3);
            Assert.Equal(150 + 33.33f, maxSpeed[10, 1], 3);
        }

        [Fact]
        public void Levels_stop_at_10_and_the_next_level_costs_level_times_step()
        {
            var car = NewCar("Capped");
            // The price is level × 40: 40 at level 1, and 400 once twelve upgrades have stopped at
            // 10, while other parameters stay at 1.
            Assert.Equal(40, car.GetPriceNextUpdate(UpgradeData.instance["Max Speed"]));
            for (int i = 0; i < 12; i++)
                car.UpdateParam("Max Speed");
            Assert.Equal(10, car.GetLevelOfParam("Max Speed"));
            Assert.Equal(400, car.GetPriceNextUpdate(UpgradeData.instance["Max Speed"]));
            Assert.Equal(1, car.GetLevelOfParam("Maximum Torque"));
        }

        [Fact]
        public void Upgrade_levels_come_from_the_saved_json_or_start_at_1()
        {
            // The JSON stored under the car's name holds a level per parameter; a car without an
            // entry reads 1 for each.
            PlayerPrefs.SetString("Saved", "{\"Max Speed\":3,\"Maximum Torque\":7,\"Maximum Brake\":1,\"Steering Helper\":2}");
            Assert.Equal(7, NewCar("Saved").GetLevelOfParam("Maximum Torque"));
            var fresh = NewCar("Fresh");
            foreach (var parameter in UpgradeData.instance.parameters)
                Assert.Equal(1, fresh.GetLevelOfParam(parameter.name));
        }

        [Fact]
        public void Car_selection_wraps_and_falls_back_to_the_first_car()
        {
            var cars = ScriptableObject.CreateInstance<CarsCollection>();
            cars.cars = new List<CarModification>(CarsCollection.instance.cars);
            var data = ScriptableObject.CreateInstance<DataController>();
            data.carsCollection = cars;
            // Index 4 wraps to 1 over the three cars. After selecting 2 and removing that car,
            // SelectedCar falls back to the first.
            data.SelectCar(4);
            Assert.Same(cars.cars[1].gameObject, data.SelectedCar);
            data.SelectCar(2);
            cars.cars.RemoveAt(2);
            Assert.Same(cars.cars[0].gameObject, data.SelectedCar);
        }

        [Fact]
        public void Mission_numbers_wrap_over_the_mission_list()
        {
            var tasks = new GameObject("Tasks").AddComponent<TaskController>();
            new GameObject("Finish").AddComponent<Finish>().transform.SetParent(tasks.transform);
            var point = new GameObject("Point").transform;
            tasks.tasks = new List<CarEngine.Task> { new CarEngine.Task { StartPoint = point, EndPoint = point }, new CarEngine.Task { StartPoint = point, EndPoint = point } };
            // Mission 3 over two tasks lands on the first, and the next mission moves to the
            // second.
            tasks.CurrentMision = 3;
            tasks.SetTask();
            Assert.Same(tasks.tasks[0], tasks.current_task);
            tasks.SetNextMission();
            Assert.Same(tasks.tasks[1], tasks.current_task);
        }
    }
}
