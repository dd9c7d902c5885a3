using System;
using UnityEngine;

/// <summary>
/// The shared storage that every script finds on the "DataStorage" object: the draw mode, the
/// discount, the roster by rarity and the UP slots.
/// </summary>
public class DataStorageScript : MonoBehaviour
{
    public int randomMode = 1;
    public int forcemode;
    public int fivestarinten;
    public int fivestarinten_count;

    public int six_star_count;
    public int five_star_count;
    public int four_star_count;
    public int three_star_count;
    public Employee[] six_stars;
    public Employee[] five_stars;
    public Employee[] four_stars;
    public Employee[] three_stars;

    public UpSlot[] up_slot_list;

    // Start is called before the first frame update
    void Start()
    {
        up_slot_list = new UpSlot[4];
        for (int i = 0; i < up_slot_list.Length; i++)
        {
            up_slot_list[i] = new UpSlot { star = -1 };
        }
        // One operator a line: rarity, name, available. Each rarity counts its ids from 1, and the
        // id is the index, so entry 0 stays unused.
        string[] lines = Resources.Load<TextAsset>("roster").text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        six_stars = new Employee[lines.Length + 1];
        five_stars = new Employee[lines.Length + 1];
        four_stars = new Employee[lines.Length + 1];
        three_stars = new Employee[lines.Length + 1];
        foreach (string line in lines)
        {
            string[] parts = line.Split(',');
            Employee employee = new Employee { grade = int.Parse(parts[0]), name = parts[1], available = bool.Parse(parts[2]) };
            switch (employee.grade)
            {
                case 6: employee.id = ++six_star_count; six_stars[employee.id] = employee; break;
                case 5: employee.id = ++five_star_count; five_stars[employee.id] = employee; break;
                case 4: employee.id = ++four_star_count; four_stars[employee.id] = employee; break;
                case 3: employee.id = ++three_star_count; three_stars[employee.id] = employee; break;
            }
        }
    }
}

public class Employee
{
    public int id;
    public int grade;
    public string name;
    public bool available;
    public bool isSelected;
}

public class UpSlot
{
    public int star;
    public int id;
}
