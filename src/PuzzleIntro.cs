/*
 * Fills a puzzle intro panel's title, author and date labels, hiding the date label when no date
 * is given.
 */
using UnityEngine;
using UnityEngine.UI;

public class PuzzleIntro : MonoBehaviour
{
    public Text t_title;
    public Text t_author;
    public Text t_date;

    public void SetAuthor(string author, string title, string date)
    {
        t_title.text = title;
        t_author.text = author;
        // Only null hides the label; an empty string still shows it blank.
        if (date != null)
        {
            t_date.text = date;
        }
        else
        {
            t_date.gameObject.SetActive(false);
        }
    }
}
