/*
 * Marks an object as the left or the right mentor through an enum field set in the inspector.
 */
using UnityEngine;

public class MentorImageType : MonoBehaviour
{
    public enum MentorType
    {
        leftMentor,
        rightMentor
    }

	public MentorType mentorImageType;
	
}
