/*
 * Keeps each character's purchase flag and best score in PlayerPrefs under keys such as
 * CollectionBuy2 and CollectionBestScore2, and draws them onto the CollectionItem rows. Load and
 * LoadBestScore fill the items from saved values. OnRefresh then redraws each row, and
 * OnRefreshRank orders the rows by best score. OnSelect, reached from an item's button, spends
 * hearts through GameManager.instance, saves the purchase and the choice, and redraws. _price and
 * _unLockBestScore are indexed like listCollection, so each must be at least as long.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 캐릭터 컬렉션 화면. 캐릭터별 최고 점수, 순위, 구매와 선택.
/// </summary>
public class CollectionPanel : MonoBehaviour
{
    public CollectionItem[] listCollection;

    public Text heartCount;

    // 캐릭터 가격 (하트).
    [SerializeField]
    int[] _price;

    // 이 최고 점수를 넘어야 살 수 있다.
    [SerializeField]
    int[] _unLockBestScore;

    [SerializeField]
    Text _bestRank;

    [SerializeField]
    Text _totalRank;

    public void Load()
    {
        for (int i = 0; i < listCollection.Length; ++i)
        {
            listCollection[i].index = i;
            // 첫 캐릭터는 처음부터 가지고 있다.
            listCollection[i]._buy = PlayerPrefs.GetInt("CollectionBuy" + i.ToString(), i == 0 ? 1 : 0) == 1;
        }
    }

    public void LoadBestScore()
    {
        for (int i = 0; i < listCollection.Length; ++i)
        {
            listCollection[i].bestScore = PlayerPrefs.GetInt("CollectionBestScore" + i.ToString(), 0);
        }
    }

    public void RefreshCharBestScore(int select, int score)
    {
        // A score is only ever raised here, so a lower score changes nothing and writes nothing.
        if (listCollection[select].bestScore < score)
        {
            listCollection[select].bestScore = score;
            PlayerPrefs.SetInt("CollectionBestScore" + select.ToString(), score);
        }
    }

    public void OnRefresh(bool first, int best, int select, int heart)
    {
        heartCount.text = heart.ToString();
        for (int i = 0; i < listCollection.Length; ++i)
        {
            CollectionItem item = listCollection[i];
            item._score.text = item.bestScore.ToString();
            item._select.SetActive(i == select);
            item._lock.SetActive(!item._buy);
            item._buyText.text = _price[i].ToString();
            // For example, with an unlock score of 50 the front lock shows at best 49 and hides at
            // best 50.
            item._frontLock.SetActive(_unLockBestScore[i] > best);
        }
    }

    public void OnRefreshRank()
    {
        // 최고 점수 순 (같으면 앞 번호 먼저).
        CollectionItem[] order = listCollection.OrderByDescending(item => item.bestScore).ToArray();
        for (int rank = 0; rank < order.Length; ++rank)
        {
            order[rank]._rank01.SetActive(rank == 0);
            order[rank]._rank02.SetActive(rank == 1);
            order[rank]._rank03.SetActive(rank == 2);
            // With four items, only the fourth-placed one shows the back plate. Every row still
            // gets its number, 1 to 4.
            order[rank]._rankBack.SetActive(rank > 2);
            order[rank]._rankText.text = (rank + 1).ToString();
        }
    }

    public void RefreshRank(string best, string total)
    {
        _bestRank.text = best;
        _totalRank.text = total;
    }

    // 아이템 버튼: 가진 캐릭터는 선택, 잠금이 풀린 캐릭터는 하트로 산 뒤 선택.
    public void OnSelect(int index)
    {
        GameManager gm = GameManager.instance;
        if (!listCollection[index]._buy)
        {
            // For example, character 2 with unlock score 50 and price 300 needs a best of at least
            // 50 and 300 hearts. Otherwise nothing is spent or saved.
            if (_unLockBestScore[index] > gm.bestCount || gm.heartCount < _price[index])
            {
                return;
            }
            gm.AddHeartCount(-_price[index]);
            listCollection[index]._buy = true;
            PlayerPrefs.SetInt("CollectionBuy" + index.ToString(), 1);
        }

        gm.selectCharacter = index;
        PlayerPrefs.SetInt("selectCharacter", index);
        gm.SetSelectCharacter(index);
        // Redraws with the new selection and the heart count after the purchase.
        OnRefresh(true, gm.bestCount, index, gm.heartCount);
    }
}
