/*
 * Shows a bartender speech line by setting the child Text and turning on the animator's "Visible"
 * flag. Update counts down GameData.TIPS_STAY_TIME seconds and then hides the line again.
 */
using UnityEngine;
using UnityEngine.UI;


public class BartenderText : MonoBehaviour
{
	private Text text;
	private Animator animator;

	private float textTimer;

	private void Awake()
	{
		this.text = GetComponentInChildren<Text>();
		this.animator = GetComponent<Animator>();
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (textTimer > 0f)
		{
			textTimer -= Time.deltaTime;

			// Hide fires once, on the frame the timer crosses zero, because the timer then stays
			// at or below zero and the outer check skips it.
			if (textTimer <= 0f)
			{
				this.Hide();
			}
		}

		if (Input.GetKeyDown(KeyCode.Space))
		{
			this.Show("123");
		}
	}

	public void Show(string text)
	{
		this.text.text = text;

		this.animator.SetBool("Visible", true);

		this.textTimer = GameData.TIPS_STAY_TIME;
	}

	public void Hide()
	{
		this.animator.SetBool("Visible", false);
	}
}
