using UnityEngine;

/// <summary>
/// Этот скрпит позволяет нпц брать за ручку игркоа,
/// и следповать за ним.
/// </summary>
[RequireComponent(typeof(AIChar))]
public class FollowToPlayerNPC : MonoBehaviour
{
    /// <summary>
    /// Дистанция, с которой нпц начинает следовать за игроком.
    /// </summary>
    public float startFollowRadius;

    /// <summary>
    /// Дистанция максимального следоваия нпц за игроком.
    /// </summary>
    public float maxFollowRadius;

    /// <summary>
    /// Компонент AIChar.
    /// </summary>
    private AIChar ai;

    /// <summary>
    /// Трансформ игрока.
    /// </summary>
    private Transform player;
	private Transform m_transform;
	
	private UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter tpc;

	/// <summary>
	/// Components are cached in Awake so Start and Update can use them.
	/// </summary>
	void Awake()
    {
        // получаем компонент ai
        ai = GetComponent<AIChar>();
		m_transform = transform;

		tpc = GetComponent<UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter>();
    }

    /// <summary>
    /// The NPC starts still, with movement and AI off, until the player comes near.
    /// </summary>
    void Start()
    {
		tpc.SetIsStandable(false);
		tpc.enabled = false;
        ai.enabled = false;

        // присваиваем свойству трансформа значение
        player = CharParameters.inst.transform;
    }

    void Update()
    {
        // If AIChar is gone this follower removes itself.
        if(!ai){
			Destroy(this);
			return;
		}

		// Only maxFollowRadius is checked here; startFollowRadius is used only by the gizmos.
		if (player && Vector3.Distance(transform.position, player.position) <= maxFollowRadius)
        {
			// First approach: turn the NPC on once, since tpc.enabled then stays true.
			if(!tpc.enabled)
			{
				ai.enabled = true;
				// Target point lies 1.5 units from the player toward the NPC, so it stops beside
				// him rather than on him.
				Vector3 end = new Ray(player.position, m_transform.position - player.position).GetPoint(1.5f);
				ai.SetTarget(end);

				tpc.SetIsStandable(true);
				tpc.enabled = true;
			}

			if(ai.enabled)
			{
				Vector3 end = new Ray(player.position, m_transform.position - player.position).GetPoint(1.5f);
				ai.SetTarget(end);
				ai.SpeedCharacter = 1;
			}
        }
    }

	/// <summary>
	/// Green sphere is startFollowRadius, red is maxFollowRadius.
	/// </summary>
	private void OnDrawGizmos()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere (transform.position, startFollowRadius);

		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, maxFollowRadius);
	}
}
