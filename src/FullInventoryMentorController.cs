/// <summary>
/// Hides its own GameObject when it receives a click.
/// </summary>
public class FullInventoryMentorController : UnityEngine.MonoBehaviour
{
    private void OnClick()
    {
        gameObject.SetActive(false);
    }
}
