using UnityEngine;
using System.Collections.Generic;

public class ShopScene : MonoBehaviour
{
    public static ShopScene instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Bird i is bought when "birdbought" + i is set, and in use when it is "currentBird".
    /// </summary>
    public void SetupScene()
    {
        List<ShopBird> birds = GameScene.instance.m_listShopBirds;
        for (int i = 0; i < birds.Count; i++)
        {
            if (PlayerPrefs.GetInt("currentBird") == i)
            {
                birds[i].m_textStatus.text = "IN USE";
            }
            else if (PlayerPrefs.GetInt("birdbought" + i) > 0)
            {
                birds[i].m_textStatus.text = "USE";
            }
            else
            {
                birds[i].m_textStatus.text = "1500";
            }
        }
    }
}
