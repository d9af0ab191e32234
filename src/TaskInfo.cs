using System;

[Serializable]
public class TaskInfo
{
}
