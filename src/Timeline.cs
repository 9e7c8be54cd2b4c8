/*
 * Ordered list of pending battle tasks.
 */
using System.Collections.Generic;
using UnityEngine;
using Battle;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using TMPro;
public class Timeline
{
    public List<Task> tasks = new List<Task>();

    public void sort()
    {
        // Sorts in descending order of time: a task with time 5 comes before one with time 2.
        // List.Sort is not stable, so tasks with equal times may swap.
        this.tasks.Sort((Task task1, Task task2) => task2.time - task1.time);
    }
    public void addTask(Task task)
    {
        tasks.Add(task);
    }
}
