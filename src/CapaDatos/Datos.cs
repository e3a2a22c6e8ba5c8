/*
 * Each derived class is a lazily created singleton that works on one DbSet from the context held
 * by Modelo.Instancia. Building it loads every row of T, and the add, modify and delete methods
 * each save at once, while Recuperar is left to derived classes.
 */
using Lego.CapaEntidades;
using System;
using System.Collections.Generic;
using System.Data.Entity;


namespace Lego.CapaDatos
{
    public abstract class Datos<Derivado, T> where T : class
    {
        private static Derivado _instance;
        private static readonly object padlock = new object();
        protected System.Data.Entity.DbSet<T> _items;
 
        Modelo modelo;
        protected Datos()
        {

            modelo = Modelo.Instancia;
            _items = modelo.Contexto.Set<T>();
            // Load pulls all rows of T into the shared context once, when the singleton is first
            // built.
            _items.Load();

        }
        public static Derivado Instancia
        {
            get
            {
                lock (padlock)
                {
                    if (_instance == null)
                    {
                        // Activator.CreateInstance needs a public parameterless constructor on
                        // Derivado, and the lock keeps concurrent first calls from building two
                        // instances.
                        _instance = Activator.CreateInstance<Derivado>();

                    }
                    return _instance;
                }
            }
        }

        public virtual void Agregar(T item)
        {
            _items.Add(item);
            try
            {
                GuardarCambios();
            }
            catch
            {
                // A row the database refuses leaves the shared context, so later saves don't
                // retry it.
                modelo.Contexto.Entry(item).State = EntityState.Detached;
                throw;
            }
        }
        public abstract System.Data.Entity.Infrastructure.DbQuery<T> Recuperar();
        public virtual void Modificar(T item)
        {
            
            // Marking the entity Modified attaches it if it is untracked and makes SaveChanges
            // write all its columns.
            Modelo.Instancia.Contexto.Entry(item).State = System.Data.Entity.EntityState.Modified;
            GuardarCambios();
        }

        public virtual void Eliminar(T item)
        {
            _items.Remove(item);
            GuardarCambios();
        }

        protected void GuardarCambios()
        {
            modelo.Contexto.SaveChanges();
        }
    }
}
