/*
 * Holds the UI pieces of one collection entry and its index, best score and bought flag, which
 * other code fills in and reads, since the class has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectionItem : MonoBehaviour
{
    public Image _icon;
    public GameObject _frontLock;
    public GameObject _lock;
    public GameObject _rank01;
    public GameObject _rank02;
    public GameObject _rank03;
    public GameObject _rankBack;
    public Text _rankText;
    public Text _name;
    public Text _buyText;
    public Text _score;
    public GameObject _select;
    public bool _buy;

    public int index;
    public int bestScore;
}
