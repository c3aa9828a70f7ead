using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Этот скрипт определяет окончание вывода игркоа из 
/// горящего здания.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class FireQuestHelper : MonoBehaviour
{
    /// <summary>
    /// Список нпц.
    /// </summary>
    private List<AIChar> npcs = new List<AIChar>();

    /// <summary>
    /// Every AIChar child must leave the trigger box to finish the quest.
    /// </summary>
    void Start()
    {
        // добавление нпц
		npcs.AddRange(GetComponentsInChildren<AIChar>());
    }

    /// <summary>
    /// The collider's parents are searched because colliders may sit on child bones of the NPC.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        // получаем компонент aichar
        AIChar ai = col.GetComponentInParent<AIChar>();

        // проверяем, существует ли компонент aichar,
        // и имеется ли он в списке
        if (ai && npcs.Contains(ai))
        {
            // удаляем нпц из списка
            RemoveNPC(ai);
        }
    }

    private void AddNPC(AIChar npc)
    {
        // добавление нпц в список
        npcs.Add(npc);
    }

    /// <summary>
    /// Following stops once the NPC is outside the building.
    /// </summary>
    private void RemoveNPC(AIChar npc)
    {
		// удаление нпц из спика
		npcs.Remove(npc);
        // скрипт следования за плеером отключается
		npc.GetComponent<FollowToPlayerNPC>().enabled = false;

        // если количество существующих нпц равно 0
        if (npcs.Count == 0)
        {
            // получаем компонент quest
            BaseQuest quest = GetComponentInParent<BaseQuest>();

            // проверяем, существует ли данный компонент
            if (quest)
            {
                // завершаем квест
				quest.Completed(true);

                // Destroyed only when a quest was found; otherwise the helper stays with an empty
                // list.
                Destroy(gameObject);
            }
        }
    }
}
