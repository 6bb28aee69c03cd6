/*
 * Drives the decorate scene from standard input. It loads the scene, runs two seconds, calls
 * ShowDeliciousIcon and prints a state line. Each input line is then either back, which closes the
 * top popup, or the name of an object to tap. After each accepted line it runs two more seconds
 * and prints again, and the loop ends when input ends.
 */
using System;
using System.Linq;
using Cultivate;
using Example;
using UnityEngine;

UIDecorateScreen screen = DecorateScene.Load();
DecorateScene.Run(2f);
screen.ShowDeliciousIcon();
PrintState();
for (string line; (line = Console.ReadLine()) != null;)
{
    line = line.Trim();
    if (line == "back")
    {
        UIScreenController.Instance.ClosePopup();
    }
    else if (!DecorateScene.Tap(line))
    {
        // An unknown or hidden name runs no time and prints no state.
        Console.WriteLine("no shown object is named " + line);
        continue;
    }
    DecorateScene.Run(2f);
    PrintState();
}

void PrintState()
{
    DataBase data = DataBase.Instance;
    // Keeps only the registered category ids that DataBase places in the current room, e.g. 1100,
    // 1200 and 1300 in room 10001.
    int[] room = UIDecorateSystem.Instance.UIFurnitureCategories.Keys.Where(id => data.RoomOfCategory(id) == data.CurrentRoomID).ToArray();
    string shown = "Play Map Puzzle Chest Mission MissionTip ShotButton Vertical Horizontal Coin Star MultipleScore UnlockPanel Helper Door DailyRewards CoinEffect KeyEffect MultipleEffect";
    // Find returns null for an inactive Mask, which prints as mask off.
    GameObject mask = GameObject.Find("Mask");
    Console.WriteLine("room " + data.CurrentRoomID + ", level " + data.Level
        + ", bought [" + string.Join(" ", room.Where(data.HasFurnitureCategoryPurchased))
        + "], placed [" + string.Join(" ", room.Where(data.HasFurnitureCategoryPlaced))
        + "], bar [" + string.Join(" ", UIDecorateSystem.Instance.UIFurnitureCategories.Values.Where(c => c.gameObject.activeInHierarchy).Select(c => c.CategoryID))
        + "], shown [" + string.Join(" ", shown.Split(' ').Where(name => GameObject.Find(name) != null))
        + "], multiplier " + GameObject.Find("Multiple")?.GetComponent<Multiple>().text
        + ", mask " + (mask != null && mask.GetComponent<BoxCollider>().enabled ? "on" : "off")
        + ", hint " + UIGuildNotify.Instance.Target?.name
        + ", popups [" + string.Join(" ", UIScreenController.Instance.popups) + "]");
}
