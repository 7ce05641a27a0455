/*
 * Contract for a GUI window that can be opened and closed, and that takes a write-only string
 * parameter.
 */
using UnityEngine;

public interface IGuiWindow
{

    void open();
    void close();
    string Param { set; }
}
