using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Seven cells in a row, with 0 as the empty cell. Pieces 1-3 only move to higher indices and
/// pieces 4-6 only to lower ones. buttons[n - 1] is the object for piece n.
/// </summary>
public class mini_game_lv6_cont : MonoBehaviour
{
    public Transform[] points;
    public Transform[] buttons;

    private int[] mass_p = { 1, 2, 3, 0, 4, 5, 6};

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    [System.Serializable]
    public class StringEvent : UnityEvent<string> { }
    public UnityEvent on_win;
    public void press_but (int but)
    {
        int cur_cell = 0;
        // Only the first six cells are searched, so a piece in cell 6 leaves cur_cell at 6.
        for (int i = 0; i < 6; i++)
        {
            if (mass_p[i] == but)
                break;
            cur_cell++;
        }

        if (but < 4)
        {
            // The cur_cell < 6 guard keeps cur_cell + 1 inside the array for a piece in the last
            // cell.
            if (cur_cell < 6 && mass_p[cur_cell + 1] == 0)//влево на пустую клетку
            {
                mass_p[cur_cell] = 0;
                mass_p[cur_cell + 1] = but;
                buttons[but - 1].position = points[cur_cell + 1].position;
            }

            // A jump needs an opposing piece in the next cell and the empty cell just past it.
            // After a step, the next cell holds this piece, which is below 4, so a step and a jump
            // never both happen.
            if (cur_cell < 5 && mass_p[cur_cell + 1] > 3 && mass_p[cur_cell + 2] == 0)//прыжок справа
            {
                mass_p[cur_cell] = 0;
                mass_p[cur_cell + 2] = but;
                buttons[but - 1].position = points[cur_cell + 2].position;
            }
        }

        if (but > 3)
        {
            if ( cur_cell > 0 && mass_p[cur_cell-1] == 0)//вправо на пустую клетку
            {
                mass_p[cur_cell] = 0;
                mass_p[cur_cell - 1] = but;
                buttons[but - 1].position = points[cur_cell - 1].position;
            }

            // Mirror of the jump above: the piece skips one lower-numbered piece into the empty
            // cell.
            if (cur_cell > 1 && mass_p[cur_cell-1] < 4 && mass_p[cur_cell-2] == 0)//прыжок слева
            {
                mass_p[cur_cell] = 0;
                mass_p[cur_cell - 2] = but;
                buttons[but - 1].position = points[cur_cell - 2].position;
            }
        }

        //проверка победы
        bool victory = true;

        // Win means pieces 4-6 fill cells 0-2, the gap is in cell 3, and pieces 1-3 fill cells
        // 4-6.
        if (mass_p[0] < 4)
            victory = false;
        if (mass_p[1] < 4)
            victory = false;
        if (mass_p[2] < 4)
            victory = false;

        if (mass_p[3] != 0)
            victory = false;

        if (mass_p[4] > 3)
            victory = false;
        if (mass_p[5] > 3)
            victory = false;
        if (mass_p[6] > 3)
            victory = false;

        if (victory && on_win != null)
        {
            on_win.Invoke();
        }
    }

    public void reset_mg()
    {
        // This must match the initial mass_p layout. Point 3 is the gap, so no button goes there.
        mass_p = new int [7] { 1, 2, 3, 0, 4, 5, 6 };

        buttons[0].position = points[0].position;
        buttons[1].position = points[1].position;
        buttons[2].position = points[2].position;

        buttons[3].position = points[4].position;
        buttons[4].position = points[5].position;
        buttons[5].position = points[6].position;
    }
}
