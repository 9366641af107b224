/*
 * Anchors both the top and bottom edges of the mentor sprite to the given ad banner's transform,
 * then refreshes the anchors so the new targets take effect at once.
 */
using UnityEngine;

public class MentorImageController : MonoBehaviour
{
	
	public void AttachImageToAdBanner(GameObject adsBanner)
	{
		var mentorImage = gameObject.GetComponent<UISprite>();
		
		mentorImage.bottomAnchor.target = adsBanner.transform;
		mentorImage.topAnchor.target = adsBanner.transform;
		mentorImage.UpdateAnchors();
	}
}
