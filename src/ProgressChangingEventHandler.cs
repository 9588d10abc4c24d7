/*
 * Defines a handler signature receiving the sender object and a string argument.
 */
namespace CymeZa
{
    public delegate void ProgressChangingEventHandler(object sender, string e);
}
