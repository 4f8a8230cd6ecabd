/*
 * Stores one round: its id, declared note count, and matching lists of move names and timing
 * values, in read order; getters index the lists directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rodada : ScriptableObject{

    public int id;
    /// <summary>
    /// Drives wave loops and end checks; it is not compared with the list lengths.
    /// </summary>
    public int qtde_notas;
    private List<string> cumprimentos = new List<string>();
    private List<float> tempos = new List<float>();

    public void addCumprimento(string cumprimento)
    {
        cumprimentos.Add(cumprimento);
    }

    public void addTempo(float tempo)
    {
        tempos.Add(tempo);
    }

    public string getCumprimento(int n)
    {
        return cumprimentos[n];
    }

    public float getTempo(int n)
    {
        return tempos[n];
    }
}
