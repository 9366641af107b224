/*
 * Configures NGUI UIRoot fixed-size scaling from a 960x640 base. Width-and-height mode keeps the
 * base height unless the screen is narrower than the base aspect, and then raises the height so
 * the full base width fits. Width-only mode always derives the height from the width.
 */
using UnityEngine;

public class UIProportionController : MonoBehaviour
{
    public ResolutionType currentUIResolution;
    public UIPanel startPanel;

    public float baseWidth = 960;
    public float baseHeight = 640;

    void Awake()
    {
        UIRoot root = gameObject.GetComponent<UIRoot>();
        root.scalingStyle = UIRoot.Scaling.FixedSize;

        if (currentUIResolution == ResolutionType.resolutionByWidthHeight)
        {
            SetResolutionByWidthHeight(root);
        }
        else
        {
            SetResolutionByWidthOnly(root);
        }
        if (startPanel != null)
        {
            // Calls the start panel's update immediately after the root is resized, instead of
            // waiting for the next frame.
            startPanel.Update();
        }
    }

    private void SetResolutionByWidthHeight(UIRoot root)
    {
        root.scalingStyle = UIRoot.Scaling.FixedSize;
        root.manualHeight = (int)baseHeight;
        root.maximumHeight = (int)baseHeight;
        root.minimumHeight = (int)baseHeight;
        // Example: at 1024x768, 1.333 is below 1.5, so the height becomes 768/1024 × 960 = 720.
        if ((float)Screen.width / (float)Screen.height < baseWidth / baseHeight)
        {
            float curHeight = (float)Screen.height / (float)Screen.width * baseWidth;
            root.manualHeight = (int)curHeight;
        }
    }

    private void SetResolutionByWidthOnly(UIRoot root)
    {
        // Example: at 1280x720, the height is 720/1280 × 960 = 540.
        float curHeight = (float)Screen.height / (float)Screen.width * baseWidth;
        root.manualHeight = (int)curHeight;
    }

    public enum ResolutionType
    {
        resolutionByWidthHeight = 0,
        resolutionByWidthOnly = 1
    }
}
