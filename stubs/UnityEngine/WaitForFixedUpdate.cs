// Unity engine stand-in: WaitForFixedUpdate: resumes after the next physics step.
namespace UnityEngine;

public sealed class WaitForFixedUpdate
{
}
