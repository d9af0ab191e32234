using System;

[Serializable]
public class TaskDataInfoInner
{
	public int MaxTaskInfoNum;
	public TaskInfo[] TaskInfoArr;
	public bool Inited;

	public TaskDataInfoInner()
	{
		MaxTaskInfoNum = 100;
	}

	public virtual void SetData(bool usexml, TaskDataInfo cinfo)
	{
		// No entry is built in: the defaults are MaxTaskInfoNum unused slots, made once.
		if (!(usexml || Inited))
		{
			TaskInfoArr = new TaskInfo[MaxTaskInfoNum];
			for (int i = 0; i < MaxTaskInfoNum; i++)
			{
				TaskInfoArr[i] = new TaskInfo();
			}
			Inited = true;
		}
		cinfo.MaxTaskInfoNum = MaxTaskInfoNum;
		cinfo.TaskInfoArr = TaskInfoArr;
	}
}
