using UnityEngine;
using UnityEngine.UI;

namespace CarEngine.UI
{
    /// <summary>
    /// Level select: one button per level; levels above LastLevel are locked and can't be clicked.
    /// </summary>
    public class SlelectLevelScreen : Panel
    {
        [SerializeField] LevelButton PrefabLevelButton;
        [SerializeField] Transform LevelsPanel;

        DataController data => DataController.instance;

        public override void Initalize()
        {
            for (int level = 1; level <= data.MaxLevels; level++)
            {
                var levelButton = Instantiate(PrefabLevelButton, Vector3.zero, Quaternion.identity, LevelsPanel);
                levelButton.name = $"Level {level}";
                levelButton.Init(level);
                levelButton.Open = level <= data.LastLevel;
                levelButton.GetComponent<Button>().interactable = levelButton.Open;
            }
        }
    }
}
