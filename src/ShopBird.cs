using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bird in the shop. ShopScene writes on it whether it is bought and in use.
/// </summary>
public class ShopBird : MonoBehaviour
{
    public Text m_textStatus;
}
