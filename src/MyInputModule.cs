using UnityEngine;
using UnityEngine.EventSystems;

// Данный скрипт является дочерним к базовому скрипту BaseInputModule и позволяет перенастроить логику взаимодействия вводимой информации с разными элементами интерфейса, а именно панелью и ползунками
public class MyInputModule : BaseInputModule
{
    public GameObject m_TargetObject = null;


    /// <summary>
    /// Each frame sends a move event to m_TargetObject, or to its nearest ancestor that handles it.
    /// Nothing happens while the target is null.
    /// </summary>
    public override void Process()
    {
          if (m_TargetObject == null)
          {
              return; 
          } 
          else
          { 
              ExecuteEvents.ExecuteHierarchy(m_TargetObject, new BaseEventData(eventSystem), ExecuteEvents.moveHandler); 
          }
     }
}
