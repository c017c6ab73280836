using UnityEngine;

public class CagesDialog : Dialog
{
}
