using NorvaBex.GameClient;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Player panel of a seat ("UserInfo" under the seat): the player's name and gold. A shot takes
/// its cost off the shown gold at once; UpdateGoldCorrect shows the server's gold again.
/// </summary>
public class GunUserBehaviour : MonoBehaviour
{
    private NetObject player;
    private long showGold;

    public void Set(NetObject obj)
    {
        player = obj;
        Text name = Find("Name");
        if (name != null)
        {
            name.text = obj.GetString(PropertyNames.Name);
        }
        UpdateGoldCorrect();
    }

    public void ChangeCoin(int amount)
    {
        showGold -= amount;
        ShowGold();
    }

    public void UpdateGoldCorrect()
    {
        if (player == null)
        {
            return;
        }
        showGold = player.GetLong(PropertyNames.Gold);
        ShowGold();
    }

    public void Clear()
    {
        player = null;
        showGold = 0;
    }

    private void ShowGold()
    {
        Text gold = Find("Gold");
        if (gold != null)
        {
            gold.text = showGold.ToString();
        }
    }

    private Text Find(string path)
    {
        Transform tf = transform.Find(path);
        return tf != null ? tf.GetComponent<Text>() : null;
    }
}
