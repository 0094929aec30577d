using UnityEngine;

/// <summary>
/// Описание: 	   Этот класс применяется к объектам, которые  
///                должны быть перенесены в новую сцену
///                при перезагрузке уровня 
///
/// Использование: Добавить к нужным объектам 
/// </summary>
public class DontDestroyObjectOnLoad : MonoBehaviour
{
	/// <summary>
	/// Вызов метда DontDestroyOnLoad() для каждого из объектов
	/// </summary>
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
