/*
 * Holds the parsed rounds in file order and the declared round count; getRodada indexes the list
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameWaves : ScriptableObject {

    public int qtde_rodadas;
    private List<Rodada> rodadas = new List<Rodada>();


    public void addRodada(Rodada rodada)
    {
        rodadas.Add(rodada);
    }

    public Rodada getRodada(int n)
    {
        return rodadas[n];
    }

}
